/*
 * Builds a row-filter expression string one condition at a time, joining each new condition to the
 * ones before it with " AND ". Callers call any mix of the public methods in any order, then read
 * the result with GetFilter; the order of calls sets the order of the clauses. All instance
 * methods share one StringBuilder that is created on the first condition. NoRows is static and
 * returns a fixed expression that does not depend on the builder.
 */
using System;
using System.Text;
using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
  internal class FilterBuilder
  {
	/// <summary>
	/// This is only the starting capacity; the StringBuilder grows past it as needed.
	/// </summary>
	private const int DEFAULT_FILTER_LENGTH = 100;
	/// <summary>
	/// Stays null until the first condition is added, so a builder with no conditions gives a null
	/// filter from GetFilter.
	/// </summary>
	private StringBuilder _filter = null;

	/// <summary>
	/// Each method that starts a new clause calls this first: the first call creates the builder,
	/// and every later call appends " AND " before the new clause.
	/// </summary>
	private void InitialiseFilter()
	{
	  if (_filter == null) _filter = new StringBuilder(DEFAULT_FILTER_LENGTH);
	  else                _filter.Append(" AND ");
	}

	public void SetFlightContext(STBClient.VIEW_CONTEXT context, string airportCode)
	{
	  // If the flight views are in ARRIVAL or DEPARTURE airport context, 
	  // the AI query will ask for only flights whose arrival or departure airports are the current selection.
	  switch(context)
	  {
		case STBClient.VIEW_CONTEXT.ARRIVALS:
		  // "_ALL" means no airport restriction, so nothing is added; any context other than
		  // ARRIVALS or DEPARTURES also adds nothing.
		  if (airportCode != "_ALL")
		  {
			InitialiseFilter();
			_filter.Append(STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO);
			_filter.Append("='");
			// Single quotes are doubled so that a quote inside the code stays within the string
			// literal; a null code appends nothing, which gives ='' .
			_filter.Append(airportCode?.Replace("'", "''"));
			_filter.Append("'");
		  }
		  break;
		case STBClient.VIEW_CONTEXT.DEPARTURES:
		  if (airportCode != "_ALL")
		  {
			InitialiseFilter();
			_filter.Append(STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO);
			_filter.Append("='");
			_filter.Append(airportCode?.Replace("'", "''"));
			_filter.Append("'");
		  }
		  break;
	  }
	}

	public void HideDepartedDepartures()
	{
	  InitialiseFilter();
	  _filter.Append(STBClient.AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW);
	  _filter.Append("=false");
	}

	/// <summary>
	/// The parentheses keep the OR inside this clause before AND joins it to the others, e.g. day 3
	/// gives (ARRIVAL_DAY_OF_THE_WEEK='3' OR DEPARTURE_DAY_OF_THE_WEEK='3').
	/// </summary>
	public void ShowTodaysEverything(byte currentDayOfTheWeek)
	{
	  InitialiseFilter();
	  

	  _filter.Append("(");
	  _filter.Append(STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK);
	  _filter.Append("='");
	  _filter.Append(currentDayOfTheWeek);
	  _filter.Append("' OR ");
	  _filter.Append(STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK);
	  _filter.Append("='");
	  _filter.Append(currentDayOfTheWeek);
	  _filter.Append("')");
	}

	public void ShowTodaysArrivals(Int32 currentDayOfTheWeek)
	{
	  InitialiseFilter();
	  _filter.Append(STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK);
	  _filter.Append("='");
	  _filter.Append(currentDayOfTheWeek);
	  _filter.Append("'");
	}

	public void ShowTodaysDepartures(Int32 currentDayOfTheWeek)
	{
	  InitialiseFilter();
	  _filter.Append(STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK);
	  _filter.Append("='");
	  _filter.Append(currentDayOfTheWeek);
	  _filter.Append("'");
	}

	public void HideDuplicates()
	{
	  InitialiseFilter();
	  _filter.Append(STBClient.AI_DATA_TABLE_COLUMNS.IS_A_DUPLICATE);
	  _filter.Append("=false");
	}

	/// <summary>
	/// The frequency is appended as a bare number with no quotes.
	/// </summary>
	public void RestrictByUserRadio(Int32 bcdFrequency)
	{
	  InitialiseFilter();
	  _filter.Append(STBClient.AI_DATA_TABLE_COLUMNS.COM1_FREQUENCY);
	  _filter.Append("=");
	  _filter.Append(bcdFrequency);
	}

	/// <summary>
	/// When firstOne is true, this opens a group after the AND; each later call adds " OR "
	/// instead. The caller must close the group with ")". The type is written as its integer enum
	/// value.
	/// </summary>
	public void AddFlightTypeToFilter(Aircraft.FLIGHT_TYPE type, bool firstOne)
	{
	  if (firstOne) { InitialiseFilter(); _filter.Append("("); }
	  else            _filter.Append(" OR ");

	  _filter.Append(STBClient.AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE);
	  _filter.Append("='");
	  _filter.Append(Convert.ToInt32(type));
	  _filter.Append("'");
	}

	/// <summary>
	/// With passenger and cargo enabled this yields (FLIGHT_TYPE='p' OR FLIGHT_TYPE='c'), where p
	/// and c are the enum integers; with no type enabled it adds nothing and no AND.
	/// </summary>
	public void RestrictByFlightType(CustomFilterProperties.FlightTypeStates flightTypes)
	{
	  bool firstOne = true;
	  if (flightTypes.isPaxEnabled)
	  {
		AddFlightTypeToFilter(Aircraft.FLIGHT_TYPE.PASSENGER, firstOne);
		firstOne = false;
	  }

	  if (flightTypes.isCargoEnabled)
	  {
		AddFlightTypeToFilter(Aircraft.FLIGHT_TYPE.CARGO, firstOne);
		firstOne = false;
	  }

	  if (flightTypes.isMilitaryEnabled)
	  {
		AddFlightTypeToFilter(Aircraft.FLIGHT_TYPE.MILITARY, firstOne);
		firstOne = false;
	  }

	  if (flightTypes.isGaEnabled)
	  {
		AddFlightTypeToFilter(Aircraft.FLIGHT_TYPE.GENERAL, firstOne);
		firstOne = false;
	  }

	  // A closing parenthesis is added only if a group was opened.
	  if (!firstOne) _filter.Append(")");
	}

	public string GetFilter()
	{
	  if (_filter == null) return null;
	  else                 return _filter.ToString();
	}

	public static string NoRows()
	{
	  return string.Format("{0}='999999'", STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK);
	}

	/// <summary>
	/// Keeps only rows whose arrival day is below 65535.
	/// </summary>
	public void HideIncompleteFlights()
	{
	  InitialiseFilter();

	  _filter.Append(STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK);
	  _filter.Append("<");
	  _filter.Append(UInt16.MaxValue);
	}

	public void HideNotInServiceAircraft()
	{
	  InitialiseFilter();
	  _filter.Append(STBClient.AI_DATA_TABLE_COLUMNS.UT2_ORPHAN);
	  _filter.Append("=false");
	}
  }
}
