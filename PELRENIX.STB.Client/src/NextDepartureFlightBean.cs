/*
 * Immutable value that carries either a flight plan with its departure and arrival times in L and
 * Z forms, or an error message. The error constructor sets a null plan and default-constructed
 * time adapters, and the plan constructor sets a null errorMsg, so callers can tell the two cases
 * apart by checking either field.
 */
using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Client
{
   public struct NextDepartureFlightBean
   {
      public FlightPlan flightPlan { get; }
      public StbDateTimeAdapter departureTimeL { get; }
      public StbDateTimeAdapter arrivalTimeL { get; }
      public StbDateTimeAdapter departureTimeZ { get; }
      public StbDateTimeAdapter arrivalTimeZ { get; }
      public string errorMsg { get; }

      /// <summary>
      /// Builds the error case; the times are default adapters, not meaningful values.
      /// </summary>
      public NextDepartureFlightBean(string errorMsg)
      {
         this.flightPlan = null;
         this.departureTimeL = new StbDateTimeAdapter();
         this.arrivalTimeL = new StbDateTimeAdapter();
         this.departureTimeZ = new StbDateTimeAdapter();
         this.arrivalTimeZ = new StbDateTimeAdapter();
         this.errorMsg = errorMsg;
      }

      /// <summary>
      /// The parameters come Z before L for each time, unlike the property order, so positional
      /// arguments must follow this order or the times get swapped.
      /// </summary>
      public NextDepartureFlightBean(FlightPlan fp, StbDateTimeAdapter departureTimeZ, StbDateTimeAdapter departureTimeL, StbDateTimeAdapter arrivalTimeZ, StbDateTimeAdapter arrivalTimeL)
      {
         this.flightPlan = fp;
         this.departureTimeZ = departureTimeZ;
         this.arrivalTimeZ = arrivalTimeZ;
         this.departureTimeL = departureTimeL;
         this.arrivalTimeL = arrivalTimeL;

         errorMsg = null;
      }

      public override string ToString() => $"FlightPlan:{flightPlan}, departureTimeZ:{departureTimeZ}, departureTimeL:{departureTimeL}, arrivalTimeZ:{arrivalTimeZ}, arrivalTimeL:{arrivalTimeL}, errorMsg:{errorMsg}";
   }
}
