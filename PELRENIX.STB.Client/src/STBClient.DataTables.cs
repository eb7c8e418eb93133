/*
 * Connects the form to the flight simulator and its data sources, lets one button toggle between
 * connecting and disconnecting, builds the in-memory schema for the AI traffic board, and switches
 * grid columns to an arrivals layout. A click while DISCONNECTED runs ConnectToFs, which runs
 * CompleteSimConnection only when MakeFsConnection reports a fresh connection. That method opens
 * the data sources, configures SimConnect with a camera command, and reloads the flight plan
 * source path cache. If opening the data sources fails, it runs Disconnect and rethrows.
 * CreateDataTables must build the logo table before the traffic table, because a relation and a
 * computed logo column point at it. Grid and table columns are indexed by casting
 * AI_DATA_TABLE_COLUMNS to int, so each column's ordinal must equal its enum value.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator;
using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Client
{
public abstract partial class STBClient : System.Windows.Forms.Form 
{
	/*****************************************************************************
	 *  Function Name: ConnectToFs
	 *
	 *  Description: Handles the task of connecting to the selected simulator.
	 *  Returns: Nothing.
	 * 
	 *****************************************************************************/
	private void ConnectToFs()
	{
		// The simulator name fills the placeholder in the localized "connecting" text. The same
		// text goes to the board header, after ChangeCase, and to the message box.
		string[] msgArgs = { Simulator.Names.FlightSimulator.GetSimulatorName() };
		string connectingToSim = Language.GetNLSText(Language.STRING_KEYS.CONNECTING_SIM, msgArgs);
		BoardHeaderText.Text	= ChangeCase(connectingToSim);
		this.DisplayBoxMessage(connectingToSim);

		// Repaints the form now, so the connecting text is on screen before MakeFsConnection runs
		// on this thread.
		this.Refresh();
		// The switch has no default branch, so any result other than the three handled leaves the
		// connection state as the caller set it.
		StbSimConnect.SIMCONNECT_CONNECT_RESULT connectRes = MakeFsConnection ();
		switch (connectRes)
		{
			// An existing connection is only traced. The state stays whatever the caller set,
			// which is CONNECTING_TO_SIM when the call comes from the connect button.
			case StbSimConnect.SIMCONNECT_CONNECT_RESULT.ALREADY_CONNECTED:
				if (TraceLogEx.traceSwitch.TraceVerbose)
						TraceLogEx.Write( "ConnectToFs: the simulator Connection already exists." );
				break;
			
			// A failed connect attempt closes whatever was opened, tells the user, and returns the
			// form to DISCONNECTED, so the button can try again.
			case StbSimConnect.SIMCONNECT_CONNECT_RESULT.EXCEPTION:
				if (TraceLogEx.traceSwitch.TraceVerbose)
						TraceLogEx.Write( "ConnectToFs: Exception" );
				CloseFSConnection( false );
				msgArgs = new string[] {Simulator.Names.FlightSimulator.GetSimulatorName()};
				Language.Dialogue(Language.STRING_KEYS.SIM_CONNECTION_UNSUCCESSFUL, 
					msgArgs, Language.MsgSeverity.Error, this);
				SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED);
				break;
			// Only a fresh connection goes on to open data sources. An exception thrown by
			// CompleteSimConnection passes out of ConnectToFs to its caller.
			case StbSimConnect.SIMCONNECT_CONNECT_RESULT.CONNECTED_SUCCESSFULLY:
				DisplayBoxMessage("Simulator connection successful.");
				CompleteSimConnection();
				break;
		}
	}

	/// <summary>
	/// Runs after the simulator link is up. It chooses local or data-server sources, opens them,
	/// configures SimConnect, and rebuilds the flight plan source path cache, in that order. Any
	/// failure while opening sources disconnects everything and rethrows.
	/// </summary>
	private void CompleteSimConnection()
	{
		if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write( "> STBClient.CompleteSimConnection()" );
		
		// Work out whether FS is installed remotely.
		_fsIsRemote = ( FileHelper.FindSimConnect( ) != null );

		// Determine whether client will be using STB Data Server.
		_useStbDataServer = _fsIsRemote;
		// The override can only switch the data server on. When FindSimConnect returns null and
		// there is no override, local sources are used.
		if ( _config.overrideDatabase == ClientConfigFile.USE_STB_DATASERVER_OVERRIDE.USE_STB_DATASERVER )
		{
			// User wants us to use local data server.
			_useStbDataServer = true;
			DisplayBoxMessage("Configuration File requires us to use STB Data Server.");
		}
		if (TraceLogEx.traceSwitch.TraceVerbose)
			TraceLogEx.Write( "STBClient.CompleteSimConnection() _fsIsRemote:{0}, _dataSourceIsRemote:{1}, _config.overrideDatabase:{2}",
			_fsIsRemote, _useStbDataServer, _config.overrideDatabase);

		// The state and the repaint show progress before OpenDataSources runs. They also mean a
		// button click made meanwhile falls to the handler's default branch.
		SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.CONNECTING_TO_STBDS);
		this.Refresh();
	
		try
		{
			OpenDataSources();
		}
		catch(Exception e)
		{
			// Errors from Disconnect are logged and swallowed, so the exception that gets rethrown
			// is still the original one from OpenDataSources.
			try
			{
				if (TraceLogEx.traceSwitch.TraceError)
					TraceLogEx.Write("CompleteSimConnection Exception: {0}", e.ToString());

				DisplayBoxMessage("Closing all connections due to error.");

				Disconnect();
			}
			catch(Exception e1)
			{
				if (TraceLogEx.traceSwitch.TraceError)
					TraceLogEx.Write("STBClient.CompleteSimConnection: Disconnection Exception ", e1.ToString());
			}

			// indicate the error
			throw;
		}

		// Work out what AI Camera call to make
		_viewAiCameraDeployer = ViewAiCameraFactory.Vend();
		// Runs only once the data sources are open. The command string is passed unchanged to
		// ConfigureSimConnect.
		string cameraCommand = _viewAiCameraDeployer.MakeAiCameraCommand();
		if (TraceLogEx.traceSwitch.TraceVerbose)
			TraceLogEx.Write("STBClient.CompleteSimConnection(): View AI Camera Command: " + cameraCommand);

		ConfigureSimConnect(cameraCommand);	

		// Force reload of flight plan source path cache.
		_fpSourceCache = new FlightPlanSourcePathCache();
		if (_useStbDataServer)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("STBClient.CompleteSimConnection() Using remote cache for flight plan source path database.");

			// When the data server is in use, _cacheManager.airports must really be a
			// RemoteAirportCache; otherwise this cast throws InvalidCastException.
			RemoteAirportCache airportCache = (RemoteAirportCache) _cacheManager.airports;
			_fpSourceCache.Load(airportCache);
		}
		else
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("STBClient.CompleteSimConnection() Using local cache for flight plan source path database.");

			// A new cache object is made on every connect, so no path from a previous session
			// survives; only the source it loads from differs.
			_fpSourceCache.Load();
		}
		if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write( "< STBClient.CompleteSimConnection()" );
	}

#region Event Handlers
	private void ConnectButton_Click(object sender, System.EventArgs e)
	{
		// The button toggles. DISCONNECTED connects, the connected states SetConnectionState
		// stores (SIMULATOR_FLYING, SIMULATOR_STOPPED) disconnect, and any other state (a
		// connection in progress, for instance) shows an error dialog instead of acting.
		switch (_fsConnectionState)
		{
			case StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED:
				// Leaving DISCONNECTED before any work starts means a second click during the
				// connect attempt hits the default branch and gets an error dialog rather than a
				// second connection.
				SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.CONNECTING_TO_SIM);
				ClearMessageBox();
		
				// Remove references to potentially stale flight plans from previous
				// runs.  We can't delete these flight plans as we don't know whether
				// they are user-generated or not.
				CleanUpFlightPlans();

				// The user aircraft state is reset before connecting, so values from the previous
				// session are not carried into the new one.
				_userAircraft.ResetState();

				ConfigureCompileMenu(true);
				// A lost data server connection has been closed down by CompleteSimConnection; its
				// report goes to the exception handler's dialogue and the board carries on.
				try { ConnectToFs(); }
				catch (StbDisconnectException ex) { new ExceptionHandler().OnThreadException(this, new System.Threading.ThreadExceptionEventArgs(ex)); }
				// Only StbDisconnectException is caught here; any other exception from ConnectToFs
				// leaves the click handler.
				break;
			// Both the flying and stopped states count as connected, so either one disconnects.
			case StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING:
			case StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_STOPPED:

				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write( "ConnectButton_Click: Disconnecting from flying/stopped state.");
				Disconnect();
				break;
			
			default:
			{
				// The dialog names the current state, for example CONNECTING_TO_SIM or
				// CONNECTING_TO_STBDS, so the user can see why the click was refused.
				string[] msgArgs = {_fsConnectionState.ToString()};
				Language.Dialogue(Language.STRING_KEYS.INVALID_STATE_TO_CONNECT, 
					msgArgs, Language.MsgSeverity.Error, this);
				break;
			}
		}
	}

	/// <summary>
	/// UI.
	/// </summary>
	public void Disconnect()
	{
		// Used both by the button and by the error path of CompleteSimConnection. It hides the
		// load bar, closes the simulator link, marks the form DISCONNECTED, and then updates the
		// page counter for the new state.
		if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write( "> Disconnect" );
		
		BoardLoadBar.Visible = false;
		CloseFSConnection( false );
		SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED);
		SetPageCounterVisibility();
		if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write( "< Disconnect" );
	}
#endregion

	/// <summary>
	/// Builds the parent table for logo lookup: one row per airline name, holding its logo bytes.
	/// It must run before the traffic table is built, since the relation and the computed
	/// AIRLINE_LOGO column refer to this table.
	/// </summary>
	private void CreateLogosTable()
	{
		_airlineLogoCache = new System.Data.DataTable("Airline Logos");
		
		// The table joins _aiDataSet before any relation is made, because a DataRelation can only
		// link tables in the same DataSet.
		_aiDataSet.Tables.Add(_airlineLogoCache);
		
		//Add the PrimaryKey of the Airline Logo Table to the dataset.
		System.Data.DataColumn _primaryKey = new System.Data.DataColumn();
		_primaryKey.DataType = System.Type.GetType("System.String");

		_primaryKey.ColumnName = "name";
		_primaryKey.Caption = "The name of the airline.";

		// ReadOnly lets a value be set while the row is being added; changing it after the row
		// joins the table throws ReadOnlyException.
		_primaryKey.ReadOnly = true;
		_primaryKey.Unique = true;
		_airlineLogoCache.Columns.Add(_primaryKey);
		_primaryKey.SetOrdinal(0);

		// The _primaryKey variable is reused here for the logo column, which is neither unique nor
		// a key.
		_primaryKey = new System.Data.DataColumn();
		_primaryKey.DataType = System.Type.GetType("System.Byte[]");
		_primaryKey.ColumnName = "Airline Logo";
		_primaryKey.Caption = "A graphical logo representing the airline.";
	
		_primaryKey.ReadOnly = true;
		_primaryKey.Unique = false;
		_airlineLogoCache.Columns.Add(_primaryKey);
		_primaryKey.SetOrdinal(1);

		//Set the primary key.
		System.Data.DataColumn[] primarykeys = new System.Data.DataColumn[1];
		// With name as primary key, adding a second row with the same name throws
		// ConstraintException, and a null name is rejected.
		primarykeys[0] = _airlineLogoCache.Columns[0];
		_airlineLogoCache.PrimaryKey = primarykeys;
	}

	/// <summary>
	/// Defines the 39 traffic columns at ordinals 0 to 38. Each column is given its ordinal
	/// explicitly, and that ordinal must match the AI_DATA_TABLE_COLUMNS value used to index it
	/// elsewhere. Reordering these blocks without changing the enum would break every indexed
	/// lookup.
	/// </summary>
	private void CreateDataTables()
	{	
		CreateLogosTable();

		//Create the Table that will contain the aircraft data
		_aiDataTable      = new System.Data.DataTable("AI Traffic Data");
		_aiDataSet.Tables.Add(_aiDataTable);

		System.Data.DataColumn _dataColumn=new System.Data.DataColumn();

		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME.ToString();
		_dataColumn.Caption =  "Scheduled Departure Time as local time (<Day> HH:MM).";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		// A DBNull default means a new row holds null in this column until a value is set. The
		// columns below follow this pattern, except the Boolean and flight type columns.
		_dataColumn.DefaultValue = DBNull.Value;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(0);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME.ToString();
		_dataColumn.Caption = "Scheduled Arrival Time as local time (<Day> HH:MM).";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_dataColumn.DefaultValue = DBNull.Value;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(1);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME.ToString();
		_dataColumn.Caption = "ICAO Callsign associated with the flight operator/airline.";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique =false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(2);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME.ToString();
		_dataColumn.Caption = "Real world name associated with the flight operator/airline.";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(3);

		// Columns[2] is ATC_AIRLINE_NAME, because that column was given ordinal 2 above; the logo
		// table's Columns[0] is its name key.
		System.Data.DataColumn _aiColToRelate  = _aiDataSet.Tables["AI Traffic Data"].Columns[2];
		System.Data.DataColumn _logoColToRelate = _aiDataSet.Tables["Airline Logos"].Columns[0];

		// The logo name is the parent and the traffic airline column the child. This relation is
		// created with constraints, so while EnforceConstraints is on, a non-null ATC_AIRLINE_NAME
		// must match a name in the logo table; null values are allowed.
		_aiDataSet.Relations.Add(new System.Data.DataRelation("AirlineRelationship", _logoColToRelate, _aiColToRelate));

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO.ToString();
		_dataColumn.Caption = "A Graphical logo representing the flight operator/airline.";
		_dataColumn.DataType = System.Type.GetType("System.Byte[]");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = true;
		_dataColumn.Unique = false;
		// A computed column: each traffic row reads the logo bytes from the logo row whose name
		// equals its ATC_AIRLINE_NAME. With no matching parent row, the value is null. The
		// relation above must exist before this expression is assigned.
		_dataColumn.Expression = "Parent(AirlineRelationship).[Airline Logo]";
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(4);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER.ToString();
		_dataColumn.Caption = "Flight Code.  Content depends on the flight operator role, for example passenger flights use the IATA code and Flight Number.  May also contain NLS enabled words.";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(5);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION.ToString();
		_dataColumn.Caption = "Real World Departure Airport Name";
		_dataColumn.DataType = System.Type.GetType("System.String");		
		_dataColumn.DefaultValue = DBNull.Value;
		// Unlike the arrival description, this column is read-only, so its value must be supplied
		// before the row joins the table.
		_dataColumn.ReadOnly = true;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(6);

		_dataColumn = new System.Data.DataColumn();	
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION.ToString();
		_dataColumn.Caption = "Real World Arrival Airport Name";
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;

		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(7);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION.ToString();
		_dataColumn.Caption = "Flight state from the point of view of the departure airport.";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(8);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION.ToString();
		_dataColumn.Caption = "Flight state from the point of view of the arrival airport.";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(9);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING.ToString();
		_dataColumn.Caption = "Parking space (gate, ramp, etc.) allocated to the aircraft prior to departure.";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(10);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING.ToString();
		_dataColumn.Caption = "Parking space (gate, ramp, etc.) allocated to the aircraft prior on arrival.";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(11);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY.ToString();
		_dataColumn.Caption = "Runway allocated to the aircraft for departure.";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(12);
		
		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY.ToString();
		_dataColumn.Caption = "Runway allocated to the aircraft for arrival.";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(13);
		
		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE.ToString();
		_dataColumn.Caption = "Aircraft Make and Model.";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(14);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.ATC_ID.ToString();
		_dataColumn.Caption = "Typically the aircraft registration (e.g. G-YACC)";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(15);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString();
		_dataColumn.Caption = "Unique ID for every AI object, initially allocated by the simulator.";
		_dataColumn.DataType = System.Type.GetType("System.UInt32");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		//Unique
		_dataColumn.Unique = true;

		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(16);
		
		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO.ToString();
		_dataColumn.Caption = "ICAO code for Arrival Airport.";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(17);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO.ToString();
		_dataColumn.Caption = "ICAO code for Departure Airport.";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.DefaultValue = DBNull.Value;
		// Read-only, unlike ARRIVAL_AIRPORT_ICAO, so the departure code must be set before the row
		// joins the table.
		_dataColumn.ReadOnly = true;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(18);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME.ToString();
		_dataColumn.Caption = "Scheduled Arrival Time measured in Simulator Absolute Seconds.";
		_dataColumn.DataType = System.Type.GetType("System.Int64");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(19);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME.ToString();
		_dataColumn.Caption = "Scheduled Departure Time measured in Simulator Absolute Seconds.";
		_dataColumn.DataType = System.Type.GetType("System.Int64");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(20);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK.ToString();
		_dataColumn.Caption = "Scheduled departure day of the week (in simulator days, 0=Sunday and local time zone).";
		_dataColumn.DataType = System.Type.GetType("System.UInt16");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(21);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK.ToString();
		_dataColumn.Caption = "Scheduled arrival day of the week (in simulator days, 0=Sunday, and local time zone).";
		_dataColumn.DataType = System.Type.GetType("System.UInt16");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(22);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.NLS_FS_STATE.ToString();
		_dataColumn.Caption = "NLS Translated Simulator State";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(23);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE.ToString();
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.Caption = "Flight Category, as defined by the aircraft operator.";
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(24);

		
		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE.ToString();
		_dataColumn.Caption = "Aircraft Title, as defined by aircraft.cfg";
		_dataColumn.DataType = System.Type.GetType("System.String");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(25);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE.ToString();
		_dataColumn.Caption = "The distance in nautical miles between the aircraft and the arrival airport.";
		_dataColumn.DataType = System.Type.GetType("System.Double");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(26);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE.ToString();
		_dataColumn.Caption = "The distance in nautical miles between the aircraft and the destination airport.";
		_dataColumn.DataType = System.Type.GetType("System.Double");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(27);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.SPEED.ToString();
		_dataColumn.Caption = "Speed";
		_dataColumn.DataType = System.Type.GetType("System.Int32");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(28);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.ALTITUDE.ToString();
		_dataColumn.Caption = "Altitude";
		_dataColumn.DataType = System.Type.GetType("System.Int32");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(29);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.HEADING.ToString();
		_dataColumn.Caption = "Heading";
		_dataColumn.DataType = System.Type.GetType("System.Int32");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(30);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW.ToString();
		_dataColumn.Caption = "Departed From View";
		_dataColumn.DataType = System.Type.GetType("System.Boolean");
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		// Defaults to false rather than DBNull, so a new row reads false until it is marked.
		_dataColumn.DefaultValue = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(31);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.DataType = System.Type.GetType("System.Boolean");
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.IS_A_DUPLICATE.ToString();
		_dataColumn.Caption = "Is this flight a duplicate of another flight?";
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_dataColumn.DefaultValue = false;
		
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(32);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS.ToString();
		_dataColumn.Caption = "Internal Flight Details";
		// Holds an object reference of a program-defined type, not a database value, so the table
		// can carry per-flight internal details alongside the displayed fields.
		_dataColumn.DataType = typeof(PELRENIX.Simulator.Objects.Flights.InternalData);
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(33);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.COM1_FREQUENCY.ToString();
		_dataColumn.Caption = "COM1 Frequency";
		_dataColumn.DataType = System.Type.GetType("System.Int32");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(34);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE.ToString();
		_dataColumn.Caption = "Flight Category, as defined by the aircraft operator.";
		_dataColumn.DataType = typeof(PELRENIX.Simulator.Objects.Aircraft.FLIGHT_TYPE);
		// Rows with no flight type set read NO_VALUE rather than null.
		_dataColumn.DefaultValue = PELRENIX.Simulator.Objects.Aircraft.FLIGHT_TYPE.NO_VALUE;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(35);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.UT2_DB_ID.ToString();
		_dataColumn.Caption = "UT2 Database ID";
		_dataColumn.DataType = System.Type.GetType("System.Int32");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(36);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.UT2_ORPHAN.ToString();
		_dataColumn.Caption = "Does the flight have a UT2 schedule.";
		_dataColumn.DataType = System.Type.GetType("System.Boolean");
		// Defaults to false, so a row counts as having a UT2 schedule unless it is marked
		// otherwise.
		_dataColumn.DefaultValue = false;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(37);

		_dataColumn = new System.Data.DataColumn();
		_dataColumn.ColumnName = STBClient.AI_DATA_TABLE_COLUMNS.USER_AI_DISTANCE.ToString();
		_dataColumn.Caption = "User Separation";
		_dataColumn.DataType = System.Type.GetType("System.Double");
		_dataColumn.DefaultValue = DBNull.Value;
		_dataColumn.ReadOnly = false;
		_dataColumn.Unique = false;
		_aiDataTable.Columns.Add(_dataColumn);
		_dataColumn.SetOrdinal(38);

		//Set the primary key.
		System.Data.DataColumn[] primarykeys = new System.Data.DataColumn[1];
		// The enum cast picks the FS_OBJECT_ID column only because its ordinal, 16, matches the
		// enum value.
		primarykeys[0] = _aiDataTable.Columns[(int)STBClient.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
		_aiDataTable.PrimaryKey = primarykeys;
	}


	/// <summary>
	/// Reduces each departure/arrival column pair to one visible column. If either column of a pair
	/// is visible, one is shown and its partner hidden; if both are hidden, both stay hidden. For
	/// example, a visible DEPARTURE_RUNWAY with a hidden ARRIVAL_RUNWAY ends up with ARRIVAL_RUNWAY
	/// shown and DEPARTURE_RUNWAY hidden. Indexing assumes the grid's columns follow the table
	/// ordinals.
	/// </summary>
	private void ShowArrivalsColumns( DataGridView dataGridView )
	{
		//Strip the gridcolumn header of the word Departures and Show the word Arrival
		//in full.

		//Airport Description column
		if ( dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION].Visible || 
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION].Visible )
		{
			// For the airport description and ICAO pairs, the departure-airport column is the one
			// kept; the arrival-airport column is hidden.
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION].Visible = true;
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION].Visible = false;
		}

		//ICAO Description column.
		if ( dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO].Visible || 
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO].Visible )
		{
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO].Visible = true;
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO].Visible = false;
		}

		//State column
		if ( (object) dataGridView == (object)_upperView.grid)
		{
			// The object casts force a reference comparison, so the column headers are passed
			// through RemoveAllFlightsColPrefix only when this is the upper view's grid.
			RemoveAllFlightsColPrefix( dataGridView.Columns[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION], ARRIVALS_PREFIX );
			RemoveAllFlightsColPrefix( dataGridView.Columns[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION], DEPARTURES_PREFIX );
		}
		// Unlike the airport pairs, the state, runway, parking and distance pairs keep the arrival
		// column.
		if ( dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION].Visible || 
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION].Visible )
		{
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION].Visible = true;
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION].Visible = false;
		}

		//Runway column
		if ( (object) dataGridView == (object)_upperView.grid)
		{
			RemoveAllFlightsColPrefix( dataGridView.Columns[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY], ARRIVALS_PREFIX );
			RemoveAllFlightsColPrefix( dataGridView.Columns[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY], DEPARTURES_PREFIX );
		}
		if ( dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY].Visible || 
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY].Visible )
		{
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY].Visible = true;
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY].Visible = false;
		}

		//Parking column
		if ( (object) dataGridView == (object)_upperView.grid)
		{
			RemoveAllFlightsColPrefix( dataGridView.Columns[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING], ARRIVALS_PREFIX );
			RemoveAllFlightsColPrefix( dataGridView.Columns[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING], DEPARTURES_PREFIX );
		}
		if ( dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING].Visible || 
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING].Visible )
		{
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING].Visible = true;
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING].Visible = false;
		}

		//Distance column
		if ( dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE].Visible ||
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE].Visible )
		{
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE].Visible = true;
			dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE].Visible = false;
		}

		// The scheduled-time pair is switched with no visibility check, so the arrival time always
		// shows and the departure time is always hidden.
		dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME].Visible = true;
		dataGridView.Columns[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME].Visible = false;
	}

}
}
