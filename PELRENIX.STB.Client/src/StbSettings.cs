using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Configuration;
using System.Drawing;
using System.Globalization;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Deployer;

namespace PELRENIX.STB.Client
{
	/// <summary>
	/// This value object holds settings derived by the STB shell executables which are required as inputs to the
	/// STB Client library.  The values and their names and structure can alter with each release of the client
    /// and some values are deprecated.
    /// </summary>
	[Serializable]
	public sealed class StbSettings
	{
		#region SettingsEnums		

		public enum CONTENT_CONFIGURATION_FILETYPES
		{
			AIRLINE,
			AIRCRAFT
		};

		/// <summary>
		/// Settings files store these by name, so renaming a member stops older files from loading.
		/// MTX_UT2 is only read and then mapped to UNIVERSAL.
		/// </summary>
		public  enum AI_PACKAGE
		{
			MY_TRAFFIC_X,
			TRAFFIC_X,
            JF_TRAFFIC_GLOBAL,
            ORBX_FTX,
            UT2,
            UNIVERSAL,
			NONE,
            AIG,
            MTX_UT2
		};

		/// <summary>
		/// The numeric values are fixed because the byte value may be stored or compared elsewhere.
		/// Files hold names, which Enum.Parse also maps.
		/// </summary>
		public enum DISPLAY_MODE : byte
		{
			NO_VALUE = 0,
			SUMMARY,
			HISTORY,
			PREDICTIONS
		}
		public enum ALTERNATE_COLOUR_COLUMN : byte
		{
			OFF = 0,
			AIRPORTS,
			STATES,
			FLIGHT_NUMBER,
			TIMES
		}

		public enum DEPARTURE_FLIGHT_NUMBER_MODE : byte
		{
			USE_SIM_VALUE = 0,
			GENERATE_RANDOM_VALUE = 1,
			USE_STB_SCHEDULE = 2
		}

		/// <summary>
		/// Stored by name in the settings file; the numbers matter only if numeric values are
		/// written.
		/// </summary>
		public enum TIME_PRESENTATION : int
		{
			LOCAL		= 0,
			ZULU		= 1
		}

		#endregion SettingsEnums
		#region SettingsStructs

		/// <summary>
		/// A structure containing multiple text and highlight colour possibilities
		/// </summary>
		public struct TextColour
		{
			public Color fore;
			public Color fill;
			public bool transparentFill;

            /// <summary>
            /// Copies the three fields. Because Color is a value type, the copy shares nothing with
            /// the source.
            /// </summary>
            public TextColour(TextColour toClone)
			{
				this.fore = toClone.fore;
				this.fill = toClone.fill;
				this.transparentFill = toClone.transparentFill;
			}

			/// <summary>
			/// Expects exactly the form ToString produces: "fore,fill,transparent", e.g.
			/// "-1,-16777216,True" for opaque white on opaque black. Missing parts throw
			/// IndexOutOfRangeException and non-numeric colours throw FormatException.
			/// </summary>
			public TextColour(string fromString)
			{
				// Remember the string form of this structure is comma seperated with no spaces.
				string[] tokens;
				tokens = fromString.Split(new char[] {','});
				// Colours are stored as signed ARGB integers, so opaque colours are negative;
				// opaque black is -16777216.
				fore = Color.FromArgb(System.Convert.ToInt32(tokens[0]));
				fill = Color.FromArgb(System.Convert.ToInt32(tokens[1]));
				transparentFill = System.Convert.ToBoolean(tokens[2]);
			}
			public override string ToString()
			{
				// Remember this results in a comma seperated string with no spaces in it.
				return string.Format("{0},{1},{2}",fore.ToArgb(),fill.ToArgb(),transparentFill);
			}
		}

		#endregion SettingsStructs

		#region ValueObject

		/// <summary>
		/// Holds the name of a file containing airline definitions in the source folder sub directory.
		/// </summary>
		private const string AIG_FILES							  = "AlphaIndiaGroup.txt";
		/// <summary>
		/// Holds the name of a file in the source folder containing aircraft definitions for FlightSim version 9 and 10
		/// AI packages.
		/// </summary>
		private const string MYTRAFFICX_FILES						= "MyTrafficX_Pro.txt";
		/// <summary>
		/// Holds the name of a file in the source folder containing aircraft definitions for FlightSim version 8, 9 and 10
		/// AI packages.
		/// </summary>
		private const string JF_TRAFFIC_X_360_FILES					= "JustFlight_TrafficX_360.txt";
		/// <summary>
		/// Holds the name of a file in the source folder containing aircraft definitions for FlightSim version 8, 9 and 10
		/// AI packages.
		/// </summary>
		private const string JF_TRAFFIC_GLOBAL_FILES				= "JustFlight_TrafficGlobal.txt";
		/// <summary>
		/// Holds the name of a file in the source folder containing aircraft definitions for FlightSim version 9 and 10
		/// AI packages.
		/// </summary>
		private const string ORBX_AUS_NZ_FILES						= "ORBX_AUS_NZ.txt";
		/// <summary>
		/// Holds the name of a file in the source folder containing airline definitions for the Flight1 Ultimate Traffic
		/// AI package.
		/// </summary>
		private const string F1_ULTIMATE_TRAFFIC_FILES				= "Flight1_UT2_UTLive.txt";
		/// <summary>
		/// Holds the name of a file in the source folder containing airline definitions for generic AI packages.
		/// </summary>
		private const string UNIVERSAL_AI_FILES						= "Universal.txt";
		/// <summary>
		/// Prefix used when scanning the source folder of the application.
		/// </summary>
		private const string AIRCRAFT_PREFIX						= "Aircraft_";
		/// <summary>
		/// Prefix used when scanning the source folder of the application.
		/// </summary>
		private const string AIRLINES_PREFIX						= "Airlines_";
		/// <summary>
		/// Holds the name of a directory in the source folder subdirectory containing airline logo pictures for the A.I.G package.
		/// </summary>
		private const string AIG_LOGOS_FOLDER						= "AIG";
		/// <summary>
		/// Holds the name of a directory in the source folder subdirectory containing airline logo pictures
		/// for the MyTrafficX (Mac To PC) AI package.
		/// </summary>
		private const string MYTRAFFICX_LOGOS_FOLDER				= "MY_TRAFFIC_X";
		/// <summary>
		/// Holds the name of a directory in the source folder subdirectory containing airline logo pictures for the JustFlight Traffic X 360 AI package.
		/// </summary>
		private const string JF_TRAFFIC_X_360_LOGOS_FOLDER			= "TRAFFIC_X";
		/// <summary>
		/// Holds the name of a directory in the source folder subdirectory containing airline logo pictures
		/// for the JustFlight Traffic Global AI package.
		/// </summary>
		private const string JF_TRAFFIC_GLOBAL_LOGOS_FOLDER			= "JF_TRAFFIC_GLOBAL";
		/// <summary>
		/// Holds the name of a directory in the source folder subdirectory containing airline logo pictures
		/// for the ORBX AU and NZ AI package affectionately known as 'optimiser'.
		/// </summary>
		private const string ORBX_AUS_NZ_LOGOS_FOLDER				= "ORBX_FTX";
		/// <summary>
		/// Holds the name of a directory in the source folder subdirectory containing airline logo pictures
		/// for the Flight1 Ultimate Traffic 2 package.
		/// </summary>
		private const string F1_ULTIMATE_TRAFFIC_LOGOS_FOLDER		= "UT2";

		/// <summary>
		/// Holds the name of a directory in the source folder subdirectory containing generic AI package logo pictures
		/// for the F-FSX specific format.
		/// </summary>
		private const string UNIVERSAL_AI_LOGOS_FOLDER				= "UNIVERSAL";

		// Public read-only strings		
		/// <summary>
		/// Where source data can be derived from relative to the working directory.
		/// </summary>
		public const string SOURCE_FOLDER							= "Samples";
		/// <summary>
		/// Where logos for airlines can be derived  relative to the working directory.
		/// </summary>
		public const string LOGOS_FOLDER							= "Logos";
		/// <summary>
		/// Where logos for airlines can be derived within the LOGOS_FOLDER.
		/// </summary>
		public const string AIRLINES_FOLDER_IN_LOGOS				= "Airline";


		/// <summary>
		/// The AI package that STB will use to receive flight updates from FS
		/// </summary>
		public AI_PACKAGE aiPackage;


		/// <summary>
		/// Command that F1 invokes
		/// </summary>
		public UiCommandNames.HotKeyableCommands f1HotKeyCommand;
		/// <summary>
		/// Command that F2 invokes
		/// </summary>
		public UiCommandNames.HotKeyableCommands f2HotKeyCommand;		
		/// <summary>
		/// Command that F3 invokes
		/// </summary>		
		public UiCommandNames.HotKeyableCommands f3HotKeyCommand;		
		/// <summary>
		/// Command that F4 invokes
		/// </summary>
		public UiCommandNames.HotKeyableCommands f4HotKeyCommand;		
		/// <summary>
		/// Command that F5 invokes
		/// </summary>		
		public UiCommandNames.HotKeyableCommands f5HotKeyCommand;		
		/// <summary>
		/// Command that F6 invokes
		/// </summary>		
		public UiCommandNames.HotKeyableCommands f6HotKeyCommand;		
		/// <summary>
		/// Command that F7 invokes
		/// </summary>		
		public UiCommandNames.HotKeyableCommands f7HotKeyCommand;		
		/// <summary>
		/// Command that F8 invokes
		/// </summary>		
		public UiCommandNames.HotKeyableCommands f8HotKeyCommand;		
		/// <summary>
		/// Command that F9 invokes
		/// </summary>		
		public UiCommandNames.HotKeyableCommands f9HotKeyCommand;		
		/// <summary>
		/// Command that F10 invokes
		/// </summary>
		public UiCommandNames.HotKeyableCommands f10HotKeyCommand;		

		/// <summary>
		/// Command that F11 invokes
		/// </summary>		
		public UiCommandNames.HotKeyableCommands f11HotKeyCommand;		
		/// <summary>
		/// Command that F12 invokes
		/// </summary>				
		public UiCommandNames.HotKeyableCommands f12HotKeyCommand;
		/// <summary>
		/// Indicates that the settings file has unsaved values, such as column layout, but is asynchronously overwritten
		/// on each change.
		/// </summary>
		public bool unSavedValues;
		/// <summary>
		/// A place holder for the settings version in the text file.
		/// </summary>
		public string version;
		/// <summary>
		/// Setting enables the shadow, follow and chase cameras for non-BGL scenery.
		/// </summary>
		public bool isShadowFollowChaseEnabledForNonBGL;
		/// <summary>
		/// Setting enables the display of scrollbars on the STB board.
		/// </summary>
		public bool areScrollBarsEnabled;
		/// <summary>
		/// Setting enables the application to always remain on top of any other window.
		/// </summary>
		public bool alwaysOnTopValue;
		/// <summary>
		/// Setting enables the flaps setting at airport rushing, only applies to BGL scenery.
		/// </summary>
		public bool isDepartureFlapsEnabled;		
		/// <summary>
		/// Setting determines the view displayed, summary or history, which effect what content is displayed and is a synonym for the context
		/// of the view.
		/// </summary>
		public DISPLAY_MODE displayMode;
		/// <summary>
		/// Setting determines which column will take the alternate colour, so that Arrivals and Departures might
		/// obtain their alternate colours from different columns.
		/// </summary>
		public ALTERNATE_COLOUR_COLUMN alternateColourColumn;

		#region Calculated Values
		/// <summary>
		/// This restricts the scope of updates and the entries that are displayed in the summary views.
		/// </summary>
		public bool hideDepartedDepartures;
		/// <summary>
		/// Setting determines whether STB disposes of its SimConnect instance between calls.
		/// </summary>
		public bool disposeSimConnect;
		/// <summary>
		/// Setting determines whether STB will replace non-BGL Scenery departure times with the time passed from Fs.
		/// </summary>
		public bool defaultNonBglDepTime; 
		/// <summary>
		/// Setting determines whether STB will replace non-BGL Scenery arrival times with the time passed from Fs.
		/// </summary>
		public bool defaultNonBglArrTime; 
		/// <summary>
		/// A time in seconds a flight will remain in view after landing and taxiing (this gap) is inserted between arrivals.
		/// </summary>
		public ushort remainsInViewPeriod;
		/// <summary>
		/// The time a flight will remain on the board after going gate.
		/// </summary>
		public ushort terminatedFlightPeriod;
		/// <summary>
		/// The time an aircraft will remain on the baggage reclaim status.
		/// </summary>
		public ushort baggageReclaimPeriod;
		/// <summary>
		/// The time in addition to the terminated arrival period which aircraft will hang around in baggage and Passenger Processed status when they have not arrived.
		/// </summary>
		public ushort finalCallExtendedPeriod;
		/// <summary>
		/// The time in seconds the user requires the closed status to remain and persist after a flight has been diverted or cancelled.
		/// </summary>
		public ushort closedFlightPeriod;
		/// <summary>
		/// Some settings represent the distance an aircraft has traveled.  The first decimal digit can be excluded to provide
		/// a more friendly output.
		/// </summary>
		public ushort distancePrecision;
		/// <summary>
		/// Time in seconds an aircraft may stay on the departures table from the aircraft was estimated to have been airborne.
		/// </summary>
		public ushort removeDeparturesPeriod;
		#endregion
		/// <summary>
		/// Seconds, kept in step with arrivalOffsetMinutes; the default is 900.
		/// </summary>
		public int arrivalScheduleOffset;
		/// <summary>
		/// Whole minutes derived from arrivalScheduleOffset, e.g. 900 seconds gives 15. It is not
		/// written to the file.
		/// </summary>
		public ushort arrivalOffsetMinutes;
		public TIME_PRESENTATION simTimePresentation;
		#region Calculated Values
		/// <summary>
		/// A ground speed in knots in the sim which marks the demarkation of movement with a new location.
		/// </summary>
		public ushort airportMovementThreshold;
		/// <summary>
		/// The initial distance behind an aircraft that the shadow camera will attempt to set.
		/// </summary>
		public double chaseInitialDistance;
		/// <summary>
		/// The initial bearing the shadow camera will use to try and position itself.
		/// </summary>
		public ushort chaseInitialBearing;
		/// <summary>
		/// The real world offset in feet that an aircraft starting on the take off runway will use above the
		/// ground.
		/// </summary>
		public short chaseAltitudeOffset;
		/// <summary>
		/// Key names as text. They may be null after SetDefaults and empty after a load of a saved
		/// null.
		/// </summary>
		public string fsPreviousKey;
		public string fsNextKey;
		public string fsArrivalsKey;
		public string fsDeparturesKey;
		/// <summary>
		/// Parsed lazily into Keys by the getters below. Only the part after the last '+' is used.
		/// </summary>
		public string stbObsZoomInKey;
		public string stbObsZoomOutKey;
		public string stbObsToggleSideKey;
		/// <summary>
		/// Not in the settings file's Read until loaded; defaults are 3, 50 and 0 from SetDefaults.
		/// </summary>
		public double flybyClosestDistanceFactor;
		public double flybyGroundAltitudeOffset;
		public double flybyAirbourneAltitudeOffset;
		public string followAndShadowCameraEx;		
		/// <summary>
		/// Settings determines the appearance of the contents of the rows of the control.
		/// </summary>
		public System.Drawing.Font rowTextFont;
		/// <summary>
		/// Settings determines the appearance of the contents of the rows of the control.
		/// </summary>
		public Color rowTextColour;
		/// <summary>
		/// Settings determines the appearance of the contents of the headings of the control.
		/// </summary>
		public System.Drawing.Font columnHeadingFont;
		/// <summary>
		/// Settings determines the appearance of the contents of the headings of the control.
		/// </summary>
		public Color columnHeadingColour;
		/// <summary>
		/// Settings determines the appearance of the contents of the headings of the control.
		/// </summary>
		public System.Drawing.Font boardHeadingFont;
		/// <summary>
		/// Settings determines the appearance of the contents of the headings of the control.
		/// </summary>
		public Color boardHeadingColour;
		/// <summary>
		/// Setting determines the font used for the aircraft class on the window.
		/// </summary>
		public System.Drawing.Font rbiFont;
		/// <summary>
		/// Setting determines the font used for the date at the foot of the window.
		/// </summary>
		public System.Drawing.Font fsDateFont;
		/// <summary>
		/// Setting determines the font used for the clock on the window.
		/// </summary>
		public System.Drawing.Font fsTimeFont;
		/// <summary>
		/// Setting determines the font used in the selection airport.
		/// </summary>
		public System.Drawing.Font airportSelectionFont;
		/// <summary>
		/// Setting determines the font used in message boxes.
		/// </summary>
		public System.Drawing.Font msgBoxFont;
		/// <summary>
		/// Setting determines the background color of every other row.
		/// </summary>
		public Color row1BackColour;
		/// <summary>
		/// Setting determines the background color of the row immediately below the 
		/// row whose background is set two positions above.
		/// </summary>
		public Color row2BackColour;
		/// <summary>
		/// Setting determines the colour of the column, for example airport details in the view,
		/// takes the alternate colour.
		/// </summary>
		public Color alternateColumnColour;
		/// <summary>
		/// Setting determines whether the context/status of the flight influences the colours of the flight details.
		/// </summary>
		public bool enableContextColours;
		/// <summary>
		/// Each value holds foreground, fill and a flag for transparent fill, and is stored as
		/// three comma-separated parts.
		/// </summary>
		public TextColour boardingTextColours;
		public TextColour departedTextColours;
		public TextColour arrivedTextColours;
		public TextColour delayedTextColours;
		public TextColour cancelledTextColours;
		#endregion

		#region Colours
        public Color flightHeadingBackColour;
		public Color boardBackColour;
		public Color controlsBackColour;

		#endregion
		#region Language
		/// <summary>
		/// Setting determines the natural language that STB displays.
		/// </summary>
        public string[] languagesSupported = { "US English", "UK English", "Svensk" };         
        /// <summary>
        /// Setting determines the natural language that STB displays.
        /// </summary>
        public string[] languageCodesSupported = { "en-US", "en-GB", "sv-SE" };         
		/// <summary>
		/// The current language
		/// </summary>
		public string language;
        /// <summary>
        /// A code for the current language
        /// </summary>
        public string languageCode;
		#endregion
		#region Local Time
		/// <summary>
		/// Setting determines whether all flights are displayed or only flights with dates within the current world-time
		/// day.  This setting cannot be selected for the Amended-Departure column.
		/// </summary>
		public bool showTodaysDataOnly;
		#endregion
		#region Logos
		/// <summary>
		/// Setting determines how logos are scaled to a minimum horizontal size.
		/// </summary>
		public ushort airlineLogoWidth;
		/// <summary>
		/// Setting determines how logos are scaled to a minimum vertical size.
		/// </summary>
		public ushort airlineLogoHeight;
		/// <summary>
		/// Read and written with the airline logo sizes; default 125 wide and 50 high.
		/// </summary>
		public ushort airportLogoWidth;
		public ushort airportLogoHeight;
		#endregion
		#region Predictions
		/// <summary>
		/// This setting determines how many seconds in game time STB pre-builds predictions for at each synchronization event.
		/// </summary>
		public uint predictionPeriod;

		/// <summary>
		/// Setting defines what the default flap setting will be for a parked aircraft.
		/// </summary>
		public uint defaultFlapsHandle;
		#endregion

		// The users user logo path.
		public string userLogoPath;
		// The users preferred airport sample.
		public string airportSample;
        /// <summary>
        /// Setting defines whether STB will remove duplicated entries because of a Prepar3D that creates two different
        /// Ai object ids for an aircraft.
        /// </summary>
        public bool hideDuplicates;

		/// <summary>
		/// This option enforces aircraft to be separated by a minimum of 3 miles on arrival and 1 mile on departure.
		/// </summary>
		public bool enforceApproachSeparation;
		/// <summary>
		/// A distance in miles that aircraft will be separated by while on approach and departure
		/// </summary>
		public float minimumSeparation;
		/// <summary>
		/// A decision point for when to ask FS to warp the sim
		/// </summary>
		public float warpDecisionPoint;
		/// <summary>
		/// This setting, if set, lists only airports within the radii of two MAX_BUBBLE_RADIUS circles around the location.
		/// </summary>
		public bool listAirportsOutsideBubble;
		/// <summary>
		/// Loaded from and saved to the settings file; default true.
		/// </summary>
		public bool autoLayout;
		/// <summary>
		/// A flag that determines whether STB automatically selects the nearest airport.
		/// </summary>
		public bool autoSelectAirportDeprecated;
		/// <summary>
		/// A flag that determines whether STB automatically switches to different geolocated scenery that aircraft traverse.
		/// </summary>
		public bool autoFollowAirport;
		/// <summary>
		/// Loaded from and saved to the settings file; default false.
		/// </summary>
		public bool autoConnect;
		public bool foldToUpperCase;
		public bool recoverTaxiInKill;
		public bool recoverStuckAircraft;
		public bool switchViewForShadow;
		/// <summary>
		/// Setting determines whether STB server receives the delete requests for AI.
		/// </summary>
		public bool useSTBServerForDeleteAI;
		/// <summary>
		/// Setting determines the minimum distance a user must be from an airport before STB requests the airport change.
		/// </summary>
		public double followAiDistance;

		/// <summary>
		/// Resolved once in the constructor and used for every read, write and backup.
		/// </summary>
		private string _settingsPath;

		// Indicates whether the user has ever configured stb, applications will use this to alert them.
		private bool _settingsPathExists;

        // Cached Keys.
		private System.Windows.Forms.Keys _stbObsZoomInKeyEnum = System.Windows.Forms.Keys.None;
		private System.Windows.Forms.Keys _stbObsZoomOutKeyEnum = System.Windows.Forms.Keys.None;
		private System.Windows.Forms.Keys _stbObsToggleSideKeyEnum = System.Windows.Forms.Keys.None;

		/// <summary>
		/// Settings whose values exist only in memory unless read and written below. Periods are
		/// seconds; 30 * 60 = 1800 by default.
		/// </summary>
		public bool hideNotInService;
		public bool hideIncomplete;
		public ushort notInServicePeriod;
		public ushort delayedFlightPeriod;
		/// <summary>
		/// Default follows detection of the installed package in SetDefaults.
		/// </summary>
		public bool ut2Enabled;

		public bool autoDock;

		public bool honourIfrSliders;
		public bool honourVfrSliders;
		public bool enableAIObserver;

		/// <summary>
		/// Stored in the file by enum name; an unknown name makes the load throw.
		/// </summary>
		public UserAircraft.FINAL_CALL_EVENT finalCallEvent;
		/// <summary>
		/// A value between 0..1 determining the transparency level of STB tables.
		/// </summary>
		public float transparency;

		/// <summary>
		/// This property is designed to ease the readability of directory strings when copying logos
		/// and the combinations of AI_PACKAGES are equal to the logo folder paths.
		/// </summary>
		/// <param name="aiPackage">The selected AI_PACKAGE enum</param>
		/// <returns></returns>
		public static string GetLogoFolderPath(AI_PACKAGE aiPackage)
		{
			// The result is relative to the working directory, e.g. "Logos\Airline\UT2" on
			// Windows.
			System.Text.StringBuilder builder = new System.Text.StringBuilder(LOGOS_FOLDER);
			builder.Append(System.IO.Path.DirectorySeparatorChar);
			builder.Append(AIRLINES_FOLDER_IN_LOGOS);
			builder.Append(System.IO.Path.DirectorySeparatorChar);
			switch(aiPackage)
			{
				case AI_PACKAGE.AIG:
					builder.Append(AIG_LOGOS_FOLDER);
					break;
				case AI_PACKAGE.JF_TRAFFIC_GLOBAL:
					builder.Append(JF_TRAFFIC_GLOBAL_LOGOS_FOLDER);
					break;
				case AI_PACKAGE.UNIVERSAL:
					builder.Append(UNIVERSAL_AI_LOGOS_FOLDER);
					break;
				case AI_PACKAGE.MY_TRAFFIC_X:
					builder.Append(MYTRAFFICX_LOGOS_FOLDER);
					break;
				case AI_PACKAGE.ORBX_FTX:
					builder.Append(ORBX_AUS_NZ_LOGOS_FOLDER);
					break;
				case AI_PACKAGE.TRAFFIC_X:
					builder.Append(JF_TRAFFIC_X_360_LOGOS_FOLDER);
					break;
				case AI_PACKAGE.UT2:
					builder.Append(F1_ULTIMATE_TRAFFIC_LOGOS_FOLDER);
					break;
				// NONE and MTX_UT2 have no logo folder and throw here. The message reuses the name
				// of GetContentConfigFile.
				default:
					throw new System.InvalidOperationException("StbSettings.GetContentConfigFile Unexpected AI Package Type " + aiPackage.ToString());
			}
			return builder.ToString();
		}

        /// <summary>
        /// Return the selected file name for either the aircraft or airline configuration files.
        /// </summary>
        /// <param name="ConfigFileType">The kind of configuration file</param>
        /// <param name="aiPackage">The selected AI_PACKAGE enum</param>
        /// <returns>The string path</returns>
		public static string GetContentConfigFile(CONTENT_CONFIGURATION_FILETYPES ConfigFileType, AI_PACKAGE aiPackage)
		{
			// The result is relative to the working directory, e.g. the AIRCRAFT file for
			// UNIVERSAL is "Samples\Aircraft_Universal.txt".
			System.Text.StringBuilder builder = new System.Text.StringBuilder(SOURCE_FOLDER);
			builder.Append(System.IO.Path.DirectorySeparatorChar);
			switch(ConfigFileType)
			{
				case CONTENT_CONFIGURATION_FILETYPES.AIRCRAFT:
					builder.Append(AIRCRAFT_PREFIX);
					break;
				case CONTENT_CONFIGURATION_FILETYPES.AIRLINE:
					builder.Append(AIRLINES_PREFIX);
					break;
				default:
					throw new System.InvalidOperationException("StbSettings.GetContentConfigFile Unknown Config File Type " + ConfigFileType.ToString());
			}

			switch(aiPackage)
			{
				case AI_PACKAGE.AIG:
					builder.Append(AIG_FILES);
					break;
				case AI_PACKAGE.JF_TRAFFIC_GLOBAL:
					builder.Append(JF_TRAFFIC_GLOBAL_FILES);
					break;
				case AI_PACKAGE.UNIVERSAL:
					builder.Append(UNIVERSAL_AI_FILES);
					break;
				case AI_PACKAGE.MY_TRAFFIC_X:
					builder.Append(MYTRAFFICX_FILES);
					break;
				case AI_PACKAGE.ORBX_FTX:
					builder.Append(ORBX_AUS_NZ_FILES);
					break;
				case AI_PACKAGE.TRAFFIC_X:
					builder.Append(JF_TRAFFIC_X_360_FILES);
					break;
				case AI_PACKAGE.UT2:
					builder.Append(F1_ULTIMATE_TRAFFIC_FILES);
					break;
				// NONE and MTX_UT2 have no content file, so a caller must not pass them;
				// ReadFromTextFile already maps MTX_UT2 to UNIVERSAL.
				default:
					throw new System.InvalidOperationException("StbSettings.GetContentConfigFile Unexpected AI Package Type " + aiPackage.ToString());
			}

			return builder.ToString();
		}

		public Keys GetStbObsZoomInKey()
		{
            // Keys.None doubles as the "not yet converted" marker. A key string that parses to
            // None is therefore parsed again on every call, and a change to stbObsZoomInKey after
            // the first successful call is not seen, because the cached value wins.
            if (_stbObsZoomInKeyEnum == Keys.None) _stbObsZoomInKeyEnum = ConvertToKeyEnum(stbObsZoomInKey);
            return _stbObsZoomInKeyEnum;
		}

		public Keys GetStbObsZoomOutKey()
		{
            // Same caching rule as the zoom-in key: the first non-None result is kept for the life
            // of the instance.
            if (_stbObsZoomOutKeyEnum == Keys.None) _stbObsZoomOutKeyEnum = ConvertToKeyEnum(stbObsZoomOutKey);
            return _stbObsZoomOutKeyEnum;
		}

		public Keys GetStbObsToggleSideKey()
		{
            // Same caching rule as the zoom-in key: the first non-None result is kept for the life
            // of the instance.
            if (_stbObsToggleSideKeyEnum == Keys.None) _stbObsToggleSideKeyEnum = ConvertToKeyEnum(stbObsToggleSideKey);
            return _stbObsToggleSideKeyEnum;
		}

		/// <summary>
		/// Setting is a container for the colour settings for each column of the Departures view.
		/// </summary>
		public ArrayList depColProps = new ArrayList();
		/// <summary>
		/// Setting is a container for the colour settings for each column of the Arrivals view.
		/// </summary>
		public ArrayList arrColProps = new ArrayList();
		/// <summary>
		/// Setting is a container for the colour settings for each column of the All view.
		/// </summary>
		public ArrayList allColProps = new ArrayList();
		#endregion ValueObject

		#region Public
		/// <summary>
		///  Constructor
		/// </summary>
		public StbSettings()
		{
			PELRENIX.STB.Utilities.FileHelper fileHelper = PELRENIX.STB.Utilities.FileHelper.Instance;
			// The path is resolved in the constructor, so Clone, which constructs a new instance,
			// repeats this lookup.
			this._settingsPath = fileHelper.GetStbFamilyAppDataFilePath("settings.txt", PELRENIX.STB.Utilities.FileHelper.StbFamilyAppDataFolders.NoSubfolders, true);
			// This is checked once at construction. Later writes do not update it, so
			// SettingsPathExists reports whether the file existed when the instance was made.
			this._settingsPathExists = File.Exists(this._settingsPath);
		}

		/// <summary>
		/// Returns a value determining whether the user config file exists, or whether the user was the end
		/// of the form filling routines.
		/// </summary>
		public bool SettingsPathExists
		{
			get { return this._settingsPathExists; }
		}

		/// <summary>
		/// Transforms a version instance into a string that conforms to the spoken English language to aid comprehension.
		/// </summary>
		/// <param name="v">A version instance.</param>
		/// <returns>The string</returns>
		private static string getVersionString(Version v)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Produces text like "<model> 4, <release> 2, <option set> 0, <increment> 7", with the
			// labels taken from the current language.
			sb.Append(PELRENIX.STB.Messages.Language.GetNLSText(Language.STRING_KEYS.OBJECTMODEL));
			sb.Append(" ");
			sb.Append(v.Major);
			sb.Append(", ");
			sb.Append(PELRENIX.STB.Messages.Language.GetNLSText(Language.STRING_KEYS.OBJECTRELEASE));
			sb.Append(" ");
			sb.Append(v.Minor);
			sb.Append(", ");
			sb.Append(PELRENIX.STB.Messages.Language.GetNLSText(Language.STRING_KEYS.OBJECTOPTIONSET));
			sb.Append(" ");
			sb.Append(v.Build);
			sb.Append(", ");
			sb.Append(PELRENIX.STB.Messages.Language.GetNLSText(Language.STRING_KEYS.OBJECTINCREMENT));
			sb.Append(" ");
			sb.Append(v.Revision);
			return sb.ToString();
		}

		/// <summary>
		/// Supply sensible default initial values.
		/// </summary>
		public void SetDefaults()
		{
			// The version of the running build is written as the settings version, since the
			// version line in a file is never read back.
			this.version=PELRENIX.STB.Utilities.VRMF.getVersion().ToString();
			this.areScrollBarsEnabled=true;
			this.alwaysOnTopValue=false;
			this.displayMode=DISPLAY_MODE.PREDICTIONS;
			this.alternateColourColumn=ALTERNATE_COLOUR_COLUMN.AIRPORTS;
			this.aiPackage=AI_PACKAGE.NONE;
			this.f1HotKeyCommand = UiCommandNames.HotKeyableCommands.OBS_ZOOM_OUT;
			this.f2HotKeyCommand = UiCommandNames.HotKeyableCommands.OBS_ZOOM_IN;
			this.f3HotKeyCommand = UiCommandNames.HotKeyableCommands.OBS_SWITCH_SIDES;
			this.f4HotKeyCommand = UiCommandNames.HotKeyableCommands.None;
			this.f5HotKeyCommand = UiCommandNames.HotKeyableCommands.None;
			this.f6HotKeyCommand = UiCommandNames.HotKeyableCommands.None;
			this.f7HotKeyCommand = UiCommandNames.HotKeyableCommands.None;
			this.f8HotKeyCommand = UiCommandNames.HotKeyableCommands.None;
			this.f9HotKeyCommand = UiCommandNames.HotKeyableCommands.None;
			this.f10HotKeyCommand = UiCommandNames.HotKeyableCommands.None;
			this.f11HotKeyCommand = UiCommandNames.HotKeyableCommands.None;			
			this.f12HotKeyCommand = UiCommandNames.HotKeyableCommands.None;
			this.isDepartureFlapsEnabled = true;
			this.isShadowFollowChaseEnabledForNonBGL = false;
			this.disposeSimConnect = false;
			this.defaultNonBglDepTime = true;
			this.defaultNonBglArrTime = true;
			this.hideDepartedDepartures = false;
            this.remainsInViewPeriod = 15 * 60; // 15 minutes
			this.terminatedFlightPeriod = 30 * 60; // 30 minutes
			this.baggageReclaimPeriod = 30 * 60;
			this.removeDeparturesPeriod = 30*60; // 30 minutes
			// This is seconds and must stay equal to arrivalOffsetMinutes times 60: 15 * 60 = 900.
			// The reader keeps both in step when loading.
			this.arrivalScheduleOffset = (int)(15 * 60); // default to negative offset of 15 minutes.
			this.arrivalOffsetMinutes = 15; // default to negative offset of 15 minutes.
			this.airportMovementThreshold = 8;
			this.simTimePresentation = TIME_PRESENTATION.LOCAL;
			this.chaseInitialDistance = 0.1;
			this.chaseInitialBearing =180;
			this.chaseAltitudeOffset = 50;
			this.fsPreviousKey = null;
			this.fsNextKey = null;
			this.fsArrivalsKey = null;
			this.fsDeparturesKey = null;
			this.stbObsZoomOutKey = "Ctrl+F10";
			this.stbObsZoomInKey = "Ctrl+F11";
			this.stbObsToggleSideKey = "Ctrl+F12";
			// The camera default comes from another class and is stored as given, and may differ
			// from build to build.
			this.followAndShadowCameraEx = ViewAIConfig.GetFollowAndShadowDefaultView();
			flybyGroundAltitudeOffset=50;
			flybyAirbourneAltitudeOffset=0;
			this.flybyClosestDistanceFactor=3;
			this.rowTextFont = new System.Drawing.Font("Arial",10.00f, System.Drawing.FontStyle.Regular);
			this.rowTextColour=Color.Yellow;
			this.columnHeadingFont = new System.Drawing.Font("Arial",10.00f, System.Drawing.FontStyle.Bold);
			this.columnHeadingColour=Color.White;
			this.boardHeadingFont = new System.Drawing.Font("Arial",16.00f, System.Drawing.FontStyle.Regular);
			this.boardHeadingColour=Color.Yellow;
			this.rbiFont = new Font("Microsoft Sans Serif",8.00f, System.Drawing.FontStyle.Regular);
			this.fsDateFont = new Font("Arial", 8.00f, System.Drawing.FontStyle.Regular);
			this.fsTimeFont = new Font("Arial", 18.00f, System.Drawing.FontStyle.Regular );
			this.msgBoxFont = new Font("Microsoft Sans Serif", 8.00f, System.Drawing.FontStyle.Regular);
			this.airportSelectionFont = new Font("Arial", 10.00f, System.Drawing.FontStyle.Regular);
			this.alternateColumnColour=Color.White;
			this.enableContextColours=true;
			this.boardingTextColours.fore = Color.White;
			this.boardingTextColours.fill = Color.ForestGreen;
			this.boardingTextColours.transparentFill = false;
			this.departedTextColours.fore = Color.Red;
			this.departedTextColours.fill = Color.Black;
			this.departedTextColours.transparentFill = true;
			this.arrivedTextColours.fore = Color.LawnGreen;
			this.arrivedTextColours.fill = Color.Black;
			this.arrivedTextColours.transparentFill = true;
			this.delayedTextColours.fore = Color.White;
			this.delayedTextColours.fill = Color.Red;
			this.delayedTextColours.transparentFill = false;
			this.cancelledTextColours.fore = Color.White;
			this.cancelledTextColours.fill = Color.Red;
			this.cancelledTextColours.transparentFill = false;
			this.row1BackColour= Color.Black;
			this.row2BackColour=Color.FromArgb(32,32,32);
			this.boardBackColour = Color.Black;
			this.controlsBackColour=Color.FromArgb(32,32,32);
			// Taken from row 1 so the flight heading blends with the first row unless set
			// separately, the same fallback the reader uses.
			this.flightHeadingBackColour=this.row1BackColour;
			// The first entries of the two language arrays are the fallback. Both arrays must stay
			// index-aligned, as the loop below relies on it.
			this.language = languagesSupported[0]; // U.S. is the first option.
			this.languageCode = languageCodesSupported[0];
			this.finalCallExtendedPeriod = 600;// 10 minutes
			this.closedFlightPeriod = 15 *60;
			this.distancePrecision = 3;
			this.showTodaysDataOnly = false;
			this.airlineLogoHeight = 25;
			this.airlineLogoWidth=125;
			this.airportLogoHeight=50;
			this.airportLogoWidth=125;
			this.predictionPeriod = 28800;
			this.defaultFlapsHandle=3;
			this.autoDock=true;
			this.hideIncomplete=false;
			this.hideNotInService=false;
			this.userLogoPath=null;
			// The default follows whether that package is detected as installed on this machine,
			// so defaults can differ between machines.
			this.ut2Enabled=Ut2Deployer.IsInstalled();
			this.honourIfrSliders=true;
			this.honourVfrSliders=true;
			this.enableAIObserver=true;
			this.transparency = 1.0f;
			this.finalCallEvent = UserAircraft.FINAL_CALL_EVENT.AVIONICS_SWITCH;
			this.airportSample = "Seattle Boeing Field-King Co (A:00, D:00)";
			this.enforceApproachSeparation = true;
			this.minimumSeparation = 3;
			this.warpDecisionPoint = 5;
			this.listAirportsOutsideBubble=false;
			this.autoLayout=true;
			this.autoSelectAirportDeprecated=false;
			this.autoConnect=false;
			this.autoFollowAirport=false;
			this.foldToUpperCase = false;
			this.hideDuplicates = true;
			this.recoverTaxiInKill=true;
			this.recoverStuckAircraft=true;
			this.switchViewForShadow=true;
			this.followAiDistance=10;
			this.notInServicePeriod=30*60;
			this.delayedFlightPeriod=30*60;
			this.useSTBServerForDeleteAI=true;
			// override the default language based on the install language selected when setting up Windows
			string windowsLanguageCode = CultureInfo.InstalledUICulture.Name; 
			// An exact match of the full culture name is needed, e.g. "en-GB". A name such as
			// "sv-FI" keeps the US English default.
			for(int i=0;i<languageCodesSupported.Length;i++)
			{
				if(windowsLanguageCode==languageCodesSupported[i])
				{
					if (TraceLogEx.traceSwitch.TraceVerbose)
						TraceLogEx.Write("Defaulting NLS to windows default {0}",windowsLanguageCode);
					this.language = languagesSupported[i];
					this.languageCode = languageCodesSupported[i];
				}
			}
			// The culture is set here so that text built later in this method, and by callers,
			// uses the chosen language.
			Language.setCulture(this.languageCode);
			// These calls run last so the logo width and other fields they read are already set.
			this.SetDefaultColumnDefinitions(PELRENIX.STB.Client.STBClient.VIEW_CONTEXT.ARRIVALS);
			this.SetDefaultColumnDefinitions(PELRENIX.STB.Client.STBClient.VIEW_CONTEXT.DEPARTURES);
			this.SetDefaultColumnDefinitions(PELRENIX.STB.Client.STBClient.VIEW_CONTEXT.ALL);
		}

		/// <summary>
		/// A standard deep-copy function.
		/// </summary>
		/// <returns>A copy of this instance</returns>
		public StbSettings Clone()
		{
			// The constructor runs again, so the clone resolves the settings path and existence
			// afresh, not from this instance.
			StbSettings clone = new StbSettings();
			// This throws if version is null, so SetDefaults or a load must have run first. The
			// font clones below have the same requirement.
			clone.version = (string)this.version.Clone();
			clone.areScrollBarsEnabled = this.areScrollBarsEnabled;
			clone.displayMode = this.displayMode;
			clone.aiPackage = this.aiPackage;
			clone.f1HotKeyCommand = this.f1HotKeyCommand;
			clone.f2HotKeyCommand = this.f2HotKeyCommand;
			clone.f3HotKeyCommand = this.f3HotKeyCommand;
			clone.f4HotKeyCommand = this.f4HotKeyCommand;
			clone.f5HotKeyCommand = this.f5HotKeyCommand;
			clone.f6HotKeyCommand = this.f6HotKeyCommand;
			clone.f7HotKeyCommand = this.f7HotKeyCommand;
			clone.f8HotKeyCommand = this.f8HotKeyCommand;
			clone.f9HotKeyCommand = this.f9HotKeyCommand;
			clone.f10HotKeyCommand = this.f10HotKeyCommand;
			clone.f11HotKeyCommand = this.f11HotKeyCommand;
			clone.f12HotKeyCommand = this.f12HotKeyCommand;
			clone.alternateColourColumn = this.alternateColourColumn;
			clone.isShadowFollowChaseEnabledForNonBGL = this.isShadowFollowChaseEnabledForNonBGL;
			clone.remainsInViewPeriod = this.remainsInViewPeriod;
			clone.terminatedFlightPeriod = this.terminatedFlightPeriod;
			// ArrayList.Clone is shallow: the clone holds the same column property objects, so
			// changing a column through either instance changes both.
			clone.arrColProps = (ArrayList)this.arrColProps.Clone();
			clone.depColProps = (ArrayList)this.depColProps.Clone();
			clone.allColProps = (ArrayList)this.allColProps.Clone();
			clone.alwaysOnTopValue = this.alwaysOnTopValue;
			clone.isDepartureFlapsEnabled = this.isDepartureFlapsEnabled;
			clone.hideDepartedDepartures = this.hideDepartedDepartures;
			clone.baggageReclaimPeriod = this.baggageReclaimPeriod;
			clone.chaseInitialDistance = this.chaseInitialDistance;
			clone.chaseInitialBearing = this.chaseInitialBearing;
			clone.chaseAltitudeOffset = this.chaseAltitudeOffset;
			clone.arrivalScheduleOffset = this.arrivalScheduleOffset;
			clone.arrivalOffsetMinutes = this.arrivalOffsetMinutes;
			clone.removeDeparturesPeriod = this.removeDeparturesPeriod;
			clone.airportMovementThreshold = this.airportMovementThreshold;
			clone.disposeSimConnect = this.disposeSimConnect;
			clone.defaultNonBglDepTime = this.defaultNonBglDepTime;
			clone.defaultNonBglArrTime = this.defaultNonBglArrTime;
			clone.simTimePresentation = this.simTimePresentation;
			if(this.fsArrivalsKey!=null) clone.fsArrivalsKey = (string)this.fsArrivalsKey.Clone(); else clone.fsArrivalsKey= null;
			if(this.fsDeparturesKey!=null) clone.fsDeparturesKey = (string)this.fsDeparturesKey.Clone();  else clone.fsDeparturesKey= null;
			if(this.fsNextKey!=null) clone.fsNextKey = (string)this.fsNextKey.Clone(); else clone.fsNextKey= null;
			if(this.fsPreviousKey!=null) clone.fsPreviousKey = (string)this.fsPreviousKey.Clone(); else clone.fsPreviousKey= null;
			if(this.stbObsToggleSideKey!=null) clone.stbObsToggleSideKey = (string)this.stbObsToggleSideKey.Clone(); else clone.stbObsToggleSideKey= null;
			if(this.stbObsZoomInKey!=null) clone.stbObsZoomInKey = (string)this.stbObsZoomInKey.Clone(); else clone.stbObsZoomInKey= null;
			if(this.stbObsZoomOutKey!=null) clone.stbObsZoomOutKey = (string)this.stbObsZoomOutKey.Clone();
            else clone.stbObsZoomOutKey= null;
			if(this.followAndShadowCameraEx!=null) clone.followAndShadowCameraEx = (string)this.followAndShadowCameraEx.Clone();
            else clone.followAndShadowCameraEx= null;
			clone.alternateColumnColour = this.alternateColumnColour;
			clone.enableContextColours = this.enableContextColours;
			clone.boardingTextColours = new TextColour(this.boardingTextColours);
			clone.departedTextColours = new TextColour(this.departedTextColours);
			clone.arrivedTextColours = new TextColour(this.arrivedTextColours);
			clone.delayedTextColours = new TextColour(this.delayedTextColours);
			clone.cancelledTextColours = new TextColour(this.cancelledTextColours);
			clone.rowTextColour = this.rowTextColour;
			// Fonts are cloned so that disposing the original's fonts does not affect the copy.
			clone.rowTextFont = (System.Drawing.Font)rowTextFont.Clone();
			clone.columnHeadingColour=this.columnHeadingColour;
			clone.columnHeadingFont = (System.Drawing.Font)columnHeadingFont.Clone();
			clone.boardHeadingColour=this.boardHeadingColour;
			clone.boardHeadingFont = (System.Drawing.Font)boardHeadingFont.Clone();
			clone.flightHeadingBackColour=this.flightHeadingBackColour;
			clone.row1BackColour = this.row1BackColour;
			clone.row2BackColour = this.row2BackColour;
			clone.boardBackColour = this.boardBackColour;
            clone.controlsBackColour = this.controlsBackColour;
			clone.rbiFont = (System.Drawing.Font)rbiFont.Clone();
			clone.fsDateFont = (System.Drawing.Font)fsDateFont.Clone();
			clone.fsTimeFont = (System.Drawing.Font)fsTimeFont.Clone();
			clone.msgBoxFont = (System.Drawing.Font)msgBoxFont.Clone();
			clone.airportSelectionFont = (System.Drawing.Font)airportSelectionFont.Clone();
			if (this.language != null) clone.language = (string)this.language.Clone(); else clone.language = null;
			if (this.languageCode != null) clone.languageCode = (string)this.languageCode.Clone(); else clone.languageCode = null;
			clone.finalCallExtendedPeriod = this.finalCallExtendedPeriod;
			clone.closedFlightPeriod = this.closedFlightPeriod;
			clone.distancePrecision = this.distancePrecision;
			clone.showTodaysDataOnly = this.showTodaysDataOnly;
			clone.airlineLogoHeight = this.airlineLogoHeight;
			clone.airlineLogoWidth = this.airlineLogoWidth;
			clone.airportLogoHeight = this.airportLogoHeight;
			clone.airportLogoWidth = this.airportLogoWidth;
			clone.predictionPeriod = this.predictionPeriod;
			clone.defaultFlapsHandle = this.defaultFlapsHandle;
			clone.hideNotInService=this.hideNotInService;
			clone.hideIncomplete=this.hideIncomplete;
			clone.ut2Enabled=this.ut2Enabled;
			clone.autoDock=this.autoDock;
			clone.honourIfrSliders=this.honourIfrSliders;
			clone.honourVfrSliders=this.honourVfrSliders;
			clone.enableAIObserver = this.enableAIObserver;
			clone.transparency = this.transparency;
			clone.finalCallEvent = this.finalCallEvent;
			if (this.userLogoPath != null) clone.userLogoPath = (string)this.userLogoPath.Clone(); else clone.userLogoPath = null;
			if (this.airportSample != null) clone.airportSample = (string)this.airportSample.Clone(); else clone.airportSample = null;
			clone.hideDuplicates = this.hideDuplicates;
			// The unsaved flag is copied, so the clone also needs saving if this instance did.
			clone.unSavedValues = this.unSavedValues;
			clone.enforceApproachSeparation = this.enforceApproachSeparation;
			clone.minimumSeparation = this.minimumSeparation;
			clone.warpDecisionPoint = this.warpDecisionPoint;
			clone.listAirportsOutsideBubble = this.listAirportsOutsideBubble;
			clone.autoLayout = this.autoLayout;
			clone.autoSelectAirportDeprecated = this.autoSelectAirportDeprecated;
			clone.autoFollowAirport = this.autoFollowAirport;
			clone.autoConnect = this.autoConnect;
			clone.useSTBServerForDeleteAI = this.useSTBServerForDeleteAI;
			clone.foldToUpperCase = this.foldToUpperCase;
			clone.recoverTaxiInKill=this.recoverTaxiInKill;
			clone.recoverStuckAircraft=this.recoverStuckAircraft;
			clone.switchViewForShadow=this.switchViewForShadow;
			clone.delayedFlightPeriod=this.delayedFlightPeriod;
			clone.notInServicePeriod=this.notInServicePeriod;
			clone.followAiDistance=this.followAiDistance;
			clone.flybyClosestDistanceFactor=this.flybyClosestDistanceFactor;
			clone.flybyGroundAltitudeOffset=this.flybyGroundAltitudeOffset;
			clone.flybyAirbourneAltitudeOffset=this.flybyAirbourneAltitudeOffset;
			return clone;
		}

		/// <summary>
		/// Creates a font value object from a string value where each component is comma seperated.
		/// </summary>
		private static System.Drawing.Font CreateFontObject(string values, string objectName, IWin32Window parent)
		{
			// The expected order is Bold,Name,Size,Italic, e.g. "True,Arial,10,False", matching
			// the writer. A font name containing a comma, or a size written with a comma decimal
			// separator, gives more than four tokens and is rejected.
			string[] tokens = values.Split(new char[] {','});
			if(tokens.Length==4)
			{
				bool tempBold;
				if(!bool.TryParse(tokens[0],out tempBold))
				{
					Language.Dialogue(string.Format("LoadSettings: Bad Bold Value {0} for the {1} object.",tokens[0],objectName),Language.MsgSeverity.Info,parent);
					return null;
				}
				float tempSize;
				// The size is parsed with the current culture, the same culture the writer formats
				// it with, so a file only round-trips under a matching decimal separator.
				if(!Single.TryParse(tokens[2],out tempSize)) {
					Language.Dialogue(string.Format("LoadSettings: Bad Size Value {0} for the {1} object.",tokens[2],objectName),Language.MsgSeverity.Info,parent);
					return null;
				}
				bool tempItalic;
				if(!bool.TryParse(tokens[3],out tempItalic)) {
					Language.Dialogue(string.Format("LoadSettings: Bad Italic Value {0} for the {1} object.",tokens[3],objectName),Language.MsgSeverity.Info,parent);
					return null;
				}
                System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
				if(tempBold) fontStyle |= System.Drawing.FontStyle.Bold;
				if(tempItalic) fontStyle |= System.Drawing.FontStyle.Italic;
				// The name is not checked here. Whatever substitution GDI+ makes for an unknown
				// family is accepted.
				return new Font(tokens[1],tempSize,fontStyle);
			}
			// Unlike the per-token checks above, this dialogue is shown without an owner window.
			Language.Dialogue(string.Format("Load Settings: Bad value collection {0} for the {1} object.",values,objectName),Language.MsgSeverity.Info,null);
			return null;
		}

		/// <summary>
		/// Reads an STB settings file and parses its contents for STB client initialization.
		/// </summary>
		public void ReadFromTextFile(IWin32Window parent)
		{
			// With no file, the introductory dialogue is shown and nothing is loaded, not even
			// defaults. Callers needing usable values must call SetDefaults themselves.
			if(!this.SettingsPathExists)
			{
				Language.Dialogue(Language.STRING_KEYS.APPLICATION_INIT_GO,Language.MsgSeverity.Info,parent);			
				return ;
			}
			if (TraceLogEx.traceSwitch.TraceVerbose) 	TraceLogEx.Write("ReadFromTextFile: Loading settings from file {0}", this._settingsPath);
			// Defaults are applied before parsing so that any key absent from the file, or
			// rejected by a failed TryParse, keeps its default value. This also rebuilds the
			// column lists in place, because they are only created when empty.
			this.SetDefaults();
			// The second argument is detectEncodingFromByteOrderMarks, set to false, so the file
			// is read as UTF-8 even if it carries another byte order mark.
			StreamReader sr = new StreamReader(this._settingsPath, false);			
			// The first line is read here and never matched against the switch. The writer always
			// puts "version=" first, so the stored version is not loaded back, and version keeps
			// the running build's value from SetDefaults.
			string tempLine = sr.ReadLine();
			string [] tokens = tempLine.Split(new char[] {'='});
			uint tempUInt;
			ushort tempUShort;
			short tempShort;
			int tempInt;
			bool tempBool;
			float tempSingle;
			double tempDouble;
			System.Drawing.Font fontResult;
			bool isSpecified_flightHeadingBackColour = false;
			int depColPropCounter=0;
			int arrColPropCounter=0;
			int allColPropCounter=0;
			tempLine = sr.ReadLine();
			while(tempLine!=null)
			{
				tempLine = tempLine.Trim();
				// Only the text between the first and second '=' is kept as the value, so a value
				// containing '=' is cut short. A line of a known key with no '=' leaves tokens
				// with one element, and the tokens[1] access throws.
				tokens = tempLine.Split(new char[] {'='});
				// Unknown keys fall through the switch silently. This is how obsolete or misspelt
				// entries are ignored without a dialogue.
				switch(tokens[0])
				{
					case "defaultFlapsHandle":
						if(uint.TryParse(tokens[1],out tempUInt)) this.defaultFlapsHandle = tempUInt; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the defaultFlapsHandle object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "predictionPeriod":
						if(uint.TryParse(tokens[1],out tempUInt)) this.predictionPeriod = tempUInt; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the predictionPeriod object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "airlineLogoHeight":
						if(ushort.TryParse(tokens[1],out tempUShort)) this.airlineLogoHeight = tempUShort; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the airlineLogoHeight object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "airlineLogoWidth":
						if(ushort.TryParse(tokens[1],out tempUShort)) this.airlineLogoWidth = tempUShort; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the airlineLogoWidth object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "airportLogoHeight":
						if(ushort.TryParse(tokens[1],out tempUShort)) this.airportLogoHeight = tempUShort; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the airportLogoHeight object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "airportLogoWidth":
						if(ushort.TryParse(tokens[1],out tempUShort)) this.airportLogoWidth = tempUShort; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the airportLogoWidth object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "airportMovementThreshold":
						if(ushort.TryParse(tokens[1],out tempUShort)) this.airportMovementThreshold = tempUShort; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the airportMovementThreshold object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "alwaysOnTopValue":
						if(bool.TryParse(tokens[1],out tempBool)) this.alwaysOnTopValue = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the alwaysOnTopValue object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "isDepartureFlapsEnabled":
						if(bool.TryParse(tokens[1],out tempBool)) this.isDepartureFlapsEnabled = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the isDepartureFlapsEnabled object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "autoSelectAirport":
						if(bool.TryParse(tokens[1],out tempBool)) this.autoSelectAirportDeprecated = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the autoSelectAirport object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "autoFollowAirport":
						if(bool.TryParse(tokens[1],out tempBool)) this.autoFollowAirport = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the autoFollowAirport object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "autoConnect":
						if(bool.TryParse(tokens[1],out tempBool)) this.autoConnect = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the autoConnect object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "arrivalScheduleOffset":
						// Parsed as unsigned, so a negative offset in the file is rejected and the
						// default of 900 seconds stays. The minutes copy is derived by whole
						// division, e.g. 900 gives 15 and 959 also gives 15.
						if(uint.TryParse(tokens[1],out tempUInt))
						{
							this.arrivalScheduleOffset = (int)tempUInt; 
							this.arrivalOffsetMinutes = (ushort)(tempUInt/60);
						}
						else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the arrivalScheduleOffset object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "simTimePresentation":
						// The enum cases use Enum.Parse instead of TryParse, so an unknown name or
						// an empty value throws out of the whole load, and no dialogue is shown.
						// Numeric strings are also accepted and cast even when no member has that
						// value.
						this.simTimePresentation = (TIME_PRESENTATION)Enum.Parse(typeof(TIME_PRESENTATION), tokens[1]);
						break;
					case "baggageReclaimPeriod":
						if(ushort.TryParse(tokens[1],out tempUShort)) this.baggageReclaimPeriod = tempUShort; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the baggageReclaimPeriod object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "removeDeparturesPeriod":
						if(ushort.TryParse(tokens[1],out tempUShort)) this.removeDeparturesPeriod = tempUShort; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the removeDeparturesPeriod object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "flightHeadingBackColour":
						// Marked before the parse, so even a malformed value counts as specified
						// and suppresses the fallback to row1BackColour after the loop.
						isSpecified_flightHeadingBackColour = true;
						if(int.TryParse(tokens[1],out tempInt)) this.flightHeadingBackColour = Color.FromArgb(tempInt); else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the flightHeadingBackColour object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "boardBackColour":
						if(int.TryParse(tokens[1],out tempInt)) this.boardBackColour = Color.FromArgb(tempInt); else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the boardBackColour object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "boardHeadingColour":
						if(int.TryParse(tokens[1],out tempInt)) this.boardHeadingColour = Color.FromArgb(tempInt); else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the boardHeadingColour object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "boardHeadingFont":
						fontResult = CreateFontObject(tokens[1],"boardHeadingFont",parent);
						if(fontResult!=null) this.boardHeadingFont = fontResult;
						break;
					case "closedFlightPeriod":
						if(ushort.TryParse(tokens[1],out tempUShort)) this.closedFlightPeriod = tempUShort; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the closedFlightPeriod object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "finalCallExtendedPeriod":
						if(ushort.TryParse(tokens[1],out tempUShort)) this.finalCallExtendedPeriod = tempUShort; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the finalCallExtendedPeriod object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "distancePrecision":
						if(ushort.TryParse(tokens[1],out tempUShort)) this.distancePrecision = tempUShort; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the distancePrecision object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "honourIfrSliders":
						if(bool.TryParse(tokens[1],out tempBool)) this.honourIfrSliders = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the honourIfrSliders object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "honourVfrSliders":
						if(bool.TryParse(tokens[1],out tempBool)) this.honourVfrSliders = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the honourVfrSliders object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "enableAIObserver":
						if(bool.TryParse(tokens[1],out tempBool)) this.enableAIObserver = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the enableAIObserver object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "transparency":
						if(Single.TryParse(tokens[1],out tempSingle)) this.transparency = tempSingle; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the transparency object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "finalCallEvent":
						this.finalCallEvent = (UserAircraft.FINAL_CALL_EVENT)Enum.Parse(typeof(UserAircraft.FINAL_CALL_EVENT),tokens[1]);
						break;
					case "ut2Enabled":
						if(bool.TryParse(tokens[1],out tempBool)) this.ut2Enabled = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the ut2Enabled object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "hideIncomplete":
						if(bool.TryParse(tokens[1],out tempBool)) this.hideIncomplete = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the hideIncomplete object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "hideNotInService":
						if(bool.TryParse(tokens[1],out tempBool)) this.hideNotInService = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the NotInService object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "autoDock":
						if(bool.TryParse(tokens[1],out tempBool)) this.autoDock = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the autoDock object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "chaseAltitudeOffset":
						if(short.TryParse(tokens[1],out tempShort))	this.chaseAltitudeOffset = tempShort; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the chaseAltitudeOffset object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "chaseInitialDistance":
						if(double.TryParse(tokens[1],out tempDouble))	this.chaseInitialDistance = tempDouble; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the chaseInitialDistance object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "chaseInitialBearing":
						if(ushort.TryParse(tokens[1],out tempUShort))	this.chaseInitialBearing = tempUShort; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the chaseInitialBearing object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "columnHeadingColour":
						if(int.TryParse(tokens[1],out tempInt)) this.columnHeadingColour = Color.FromArgb(tempInt); else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the columnHeadingColour object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "controlsBackColour":
						if(int.TryParse(tokens[1],out tempInt)) this.controlsBackColour = Color.FromArgb(tempInt); else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the controlsBackColour object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "delayedDeparturePeriod":
						// Read as a signed short and made positive. A file value of -1800 loads as
						// 1800, anything above 32767 is rejected, and -32768 makes Math.Abs throw
						// an OverflowException.
						if(short.TryParse(tokens[1],out tempShort)) this.delayedFlightPeriod = (ushort)Math.Abs(tempShort); else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the delayedDeparturePeriod object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "enableScrollBarsValue":
						if(bool.TryParse(tokens[1],out tempBool)) this.areScrollBarsEnabled = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the enableScrollBarsValue object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "isShadowFollowChaseEnabledForNonBGL":
						if(bool.TryParse(tokens[1],out tempBool)) this.isShadowFollowChaseEnabledForNonBGL = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the isShadowFollowChaseEnabledForNonBGL object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "enforceApproachSeparation":
						if(bool.TryParse(tokens[1],out tempBool)) this.enforceApproachSeparation = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the enforceApproachSeparation object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					// Key strings are taken verbatim. A null key is written by WriteToTextFile as
					// an empty value, so after a round trip it comes back as an empty string, not
					// null.
					case "fsArrivalsKey":
						this.fsArrivalsKey = tokens[1];
						break;
					case "fsDeparturesKey":
						this.fsDeparturesKey = tokens[1];
						break;
					case "fsNextKey":
						this.fsNextKey=tokens[1];
						break;
					case "fsPreviousKey":
						this.fsPreviousKey=tokens[1];
						break;
					case "stbObsToggleSideKey":
						this.stbObsToggleSideKey=tokens[1];
						break;
					case "stbObsZoomOutKey":
						this.stbObsZoomOutKey=tokens[1];
						break;
					case "stbObsZoomInKey":
						this.stbObsZoomInKey=tokens[1];
						break;
					case "followAndShadowCameraEx":
						this.followAndShadowCameraEx=tokens[1];
						break;
					case "flybyClosestDistanceFactor":
						if(double.TryParse(tokens[1],out tempDouble))	this.flybyClosestDistanceFactor = tempDouble; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the flybyClosestDistanceFactor object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "flybyGroundAltitudeOffset":
						if(double.TryParse(tokens[1],out tempDouble))	this.flybyGroundAltitudeOffset = tempDouble; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the flybyGroundAltitudeOffset object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "flybyAirbourneAltitudeOffset":
						if(double.TryParse(tokens[1],out tempDouble))	this.flybyAirbourneAltitudeOffset = tempDouble; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the flybyAirbourneAltitudeOffset object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "version":
						this.version = tokens[1];
						break;
					case "useSTBServerForDeleteAI":
						if(bool.TryParse(tokens[1],out tempBool)) this.useSTBServerForDeleteAI = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the useSTBServerForDeleteAI object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "hideDepartedDepartures":
						if(bool.TryParse(tokens[1],out tempBool)) this.hideDepartedDepartures = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the hideDepartedDepartures object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "disposeInterface":
						if(bool.TryParse(tokens[1],out tempBool)) this.disposeSimConnect = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the disposeInterface object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "defaultNonBglArrTime":
						if(bool.TryParse(tokens[1],out tempBool)) this.defaultNonBglArrTime = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the defaultNonBglArrTime object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "defaultNonBglDepTime":
						if(bool.TryParse(tokens[1],out tempBool)) this.defaultNonBglDepTime = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the defaultNonBglDepTime object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "recoverTaxiInKill":
						if(bool.TryParse(tokens[1],out tempBool)) this.recoverTaxiInKill = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the recoverTaxiInKill object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "recoverStuckAircraft":
						if(bool.TryParse(tokens[1],out tempBool)) this.recoverStuckAircraft = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the recoverStuckAircraft object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "switchViewForShadow":
						if(bool.TryParse(tokens[1],out tempBool)) this.switchViewForShadow = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the switchViewForShadow object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "listAirportsOutsideBubble":
						if(bool.TryParse(tokens[1],out tempBool)) this.listAirportsOutsideBubble = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the listAirportsOutsideBubble object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "autoLayout":
						if(bool.TryParse(tokens[1],out tempBool)) this.autoLayout = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the autoLayout object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "showTodaysDataOnly":
						if(bool.TryParse(tokens[1],out tempBool)) this.showTodaysDataOnly = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the showTodaysDataOnly object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "displayMode":
						// "DETAIL" is an older name still accepted and mapped to HISTORY. Any
						// other value must be a DISPLAY_MODE name or number.
						if(tokens[1]=="DETAIL") this.displayMode = DISPLAY_MODE.HISTORY; else this.displayMode = (DISPLAY_MODE)Enum.Parse(typeof(DISPLAY_MODE),tokens[1]);
						break;
					case "aiPackage":
						this.aiPackage = (AI_PACKAGE)Enum.Parse(typeof(AI_PACKAGE),tokens[1]);
						// MTX_UT2 is accepted from older files but replaced by UNIVERSAL, so the
						// path helpers below, which throw for MTX_UT2, never receive it from a
						// loaded file.
						if(this.aiPackage==AI_PACKAGE.MTX_UT2)
						{
							this.aiPackage=AI_PACKAGE.UNIVERSAL;
						}
						break;
					case "f1HotKeyCommand":
						this.f1HotKeyCommand = (UiCommandNames.HotKeyableCommands)Enum.Parse(typeof(UiCommandNames.HotKeyableCommands),tokens[1]);
						break;
					case "f2HotKeyCommand":
						this.f2HotKeyCommand = (UiCommandNames.HotKeyableCommands)Enum.Parse(typeof(UiCommandNames.HotKeyableCommands),tokens[1]);
						break;
					case "f3HotKeyCommand":
						this.f3HotKeyCommand = (UiCommandNames.HotKeyableCommands)Enum.Parse(typeof(UiCommandNames.HotKeyableCommands),tokens[1]);
						break;
					case "f4HotKeyCommand":
						this.f4HotKeyCommand = (UiCommandNames.HotKeyableCommands)Enum.Parse(typeof(UiCommandNames.HotKeyableCommands),tokens[1]);
						break;
					case "f5HotKeyCommand":
						this.f5HotKeyCommand = (UiCommandNames.HotKeyableCommands)Enum.Parse(typeof(UiCommandNames.HotKeyableCommands),tokens[1]);
						break;
					case "f6HotKeyCommand":
						this.f6HotKeyCommand = (UiCommandNames.HotKeyableCommands)Enum.Parse(typeof(UiCommandNames.HotKeyableCommands),tokens[1]);
						break;
					case "f7HotKeyCommand":
						this.f7HotKeyCommand = (UiCommandNames.HotKeyableCommands)Enum.Parse(typeof(UiCommandNames.HotKeyableCommands),tokens[1]);
						break;
					case "f8HotKeyCommand":
						this.f8HotKeyCommand = (UiCommandNames.HotKeyableCommands)Enum.Parse(typeof(UiCommandNames.HotKeyableCommands),tokens[1]);
						break;
					case "f9HotKeyCommand":
						this.f9HotKeyCommand = (UiCommandNames.HotKeyableCommands)Enum.Parse(typeof(UiCommandNames.HotKeyableCommands),tokens[1]);
						break;
					case "f10HotKeyCommand":
						this.f10HotKeyCommand = (UiCommandNames.HotKeyableCommands)Enum.Parse(typeof(UiCommandNames.HotKeyableCommands),tokens[1]);
						break;
					case "f11HotKeyCommand":
						this.f11HotKeyCommand = (UiCommandNames.HotKeyableCommands)Enum.Parse(typeof(UiCommandNames.HotKeyableCommands),tokens[1]);
						break;
					case "f12HotKeyCommand":
						this.f12HotKeyCommand = (UiCommandNames.HotKeyableCommands)Enum.Parse(typeof(UiCommandNames.HotKeyableCommands),tokens[1]);
						break;
					case "alternateColourColumn":
						this.alternateColourColumn = (ALTERNATE_COLOUR_COLUMN)Enum.Parse(typeof(ALTERNATE_COLOUR_COLUMN),tokens[1]);
						break;
					case "hideDuplicates":
						if(bool.TryParse(tokens[1],out tempBool)) this.hideDuplicates = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the hideDuplicates object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "foldToUpperCase":
						if(bool.TryParse(tokens[1],out tempBool)) this.foldToUpperCase = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the foldToUpperCase object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "userLogoPath":
						this.userLogoPath = tokens[1];
						break;
					case "airportSample":
						this.airportSample = tokens[1];
						break;
					case "language":
						this.language = tokens[1];
						break;
					case "languageCode":
						this.languageCode = tokens[1];
						break;
					case "remainsInViewPeriod":
						if(ushort.TryParse(tokens[1],out tempUShort)) this.remainsInViewPeriod = tempUShort; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the remainsInViewPeriod object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "terminatedArrivalPeriod":
						if(ushort.TryParse(tokens[1],out tempUShort)) this.terminatedFlightPeriod = tempUShort; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the terminatedArrivalPeriod object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "alternateColumnColour":
						if(int.TryParse(tokens[1],out tempInt)) this.alternateColumnColour = Color.FromArgb(tempInt); else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the alternateColumnColour object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "enableContextColours":
						if(bool.TryParse(tokens[1],out tempBool)) this.enableContextColours = tempBool; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the enableContextColours object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "boardingTextColours":
						// TextColour parsing throws on fewer than three comma-separated parts or
						// on non-numeric colours. Unlike the TryParse cases, it stops the load.
						this.boardingTextColours = new TextColour(tokens[1]);
						break;
					case "departedTextColours":
						this.departedTextColours = new TextColour(tokens[1]);
						break;
					case "arrivedTextColours":
						this.arrivedTextColours = new TextColour(tokens[1]);
						break;
					case "delayedTextColours":
						this.delayedTextColours = new TextColour(tokens[1]);
						break;
					case "cancelledTextColours":
						this.cancelledTextColours = new TextColour(tokens[1]);
						break;
					case "row1BackColour":
						if(int.TryParse(tokens[1],out tempInt)) this.row1BackColour = Color.FromArgb(tempInt); else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the row1BackColour object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "row2BackColour":
						if(int.TryParse(tokens[1],out tempInt)) this.row2BackColour = Color.FromArgb(tempInt); else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the row2BackColour object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "rowTextColour":
						if(int.TryParse(tokens[1],out tempInt)) this.rowTextColour = Color.FromArgb(tempInt); else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the rowTextColour object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "rowTextFont":
						fontResult = CreateFontObject(tokens[1],"rowTextFont",parent);
						if(fontResult!=null) this.rowTextFont = fontResult;
						break;
					case "columnHeadingFont":
						fontResult = CreateFontObject(tokens[1],"columnHeadingFont",parent);
						if(fontResult!=null) this.columnHeadingFont = fontResult;
						break;
					case "rbiFont":
						fontResult = CreateFontObject(tokens[1],"rbiFont",parent);
						if(fontResult!=null) this.rbiFont = fontResult;
						break;
					case "fsDateFont":
						fontResult = CreateFontObject(tokens[1],"fsDateFont",parent);
						if(fontResult!=null) this.fsDateFont = fontResult;
						break;
					case "fsTimeFont":
						fontResult = CreateFontObject(tokens[1],"fsTimeFont",parent);
						if(fontResult!=null) this.fsTimeFont = fontResult;
						break;
					case "msgBoxFont":
						fontResult = CreateFontObject(tokens[1],"msgBoxFont",parent);
						if(fontResult!=null) this.msgBoxFont = fontResult;
						break;
					case "airportSelectionFont":
						fontResult = CreateFontObject(tokens[1],"airportSelectionFont",parent);
						if(fontResult!=null) this.airportSelectionFont = fontResult;
						break;
					case "minimumSeparation":
						if(float.TryParse(tokens[1],out tempSingle)) this.minimumSeparation = tempSingle; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the minimumSeparation object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "warpDecisionPoint":
						if(float.TryParse(tokens[1],out tempSingle)) this.warpDecisionPoint = tempSingle; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the warpDecisionPoint object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "followAIDistance":
						if(double.TryParse(tokens[1],out tempDouble)) this.followAiDistance = tempDouble; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the followAIDistance object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "notInServicePeriod":
						if(ushort.TryParse(tokens[1],out tempUShort)) this.notInServicePeriod = tempUShort; else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the notInServicePeriod object.",tokens[1]),Language.MsgSeverity.Info,parent);
						break;
					case "DepColumnProperties":
						// Column entries are matched by their order in the file, not by name. The
						// n-th valid entry of each kind overwrites the n-th element of the list,
						// so the writer's ordering must be kept.
						InterpretColumnProp(this.depColProps,tokens,ref depColPropCounter,parent);
						break;
					case "ArrColumnProperties":
						InterpretColumnProp(this.arrColProps,tokens,ref arrColPropCounter,parent);
						break;
					case "AllColumnProperties":
						InterpretColumnProp(this.allColProps,tokens,ref allColPropCounter,parent);
						break;

				}
				tempLine=sr.ReadLine();
			}
			sr.Close();
			// Files without this key take the row 1 colour, matching what SetDefaults does, but
			// using the row colour just loaded instead of the default one.
			if(!isSpecified_flightHeadingBackColour) this.flightHeadingBackColour = this.row1BackColour;
			// The culture is applied after the loop so that a languageCode read from the file
			// takes effect. SetDefaults has already set it once from the Windows culture.
			Language.setCulture(this.languageCode);
		}

		/// <summary>
		/// Expects four comma-separated values: column name, visibility, width and display index,
		/// e.g. "AIRLINE_LOGO,True,125,4". A name that is not an AI_DATA_TABLE_COLUMNS member is
		/// skipped without advancing the counter, so the following entries move up one slot.
		/// </summary>
		private void InterpretColumnProp(ArrayList colProps,string[] tokens,ref int colPropCounter,IWin32Window parent)
		{
			// Remember a column number is a string here.
			string[] values = tokens[1].Split(new char[] {','});
			if(values.Length==4)
			{
				if(Enum.IsDefined(typeof(PELRENIX.STB.Client.STBClient.AI_DATA_TABLE_COLUMNS),values[0]))
				{
					/// The user settings arrays always have the required number of elements, and are correctly
					/// assigned so we take advantage of that to reduce the code here.
					AIColumnProperties tempCol = (AIColumnProperties)colProps[colPropCounter];						
					tempCol.name = values[0];
					// TryParse sets its out argument even on failure, so a bad value leaves that
					// field as false or 0, and the fields after it keep their old values. The
					// counter still advances.
					if(!(bool.TryParse(values[1],out tempCol.visible)
						&& int.TryParse(values[2],out tempCol.width)
						&& int.TryParse(values[3],out tempCol.displayIndex)))
						Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the ColumnProperties object.",tokens[1]),Language.MsgSeverity.Info,parent);
					colPropCounter++;
				}	
				else
				{
					if(TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("LoadSettings: Invalid column {0} read from saved settings file, ignoring.",values[0]);
				}

			}
			else Language.Dialogue(string.Format("LoadSettings: Bad value {0} for the ColumnProperties object.",tokens[1]),Language.MsgSeverity.Info,parent);
		}

		/// <summary>
		/// Copies the STB settings file to a backup file named with the given suffix.
		/// </summary>
		public void BackupSettingsFile(string suffix)
		{
			// The existence flag is captured once in the constructor. A file first created by
			// WriteToTextFile on this same instance is not backed up until a new instance is
			// constructed.
			if(this._settingsPathExists)
			{
				string suffixedFile = string.Format("{0}.{1}",this._settingsPath,suffix);
				if (TraceLogEx.traceSwitch.TraceVerbose) 	TraceLogEx.Write("BackupSettingsFile: Copied {0} to {1}",this._settingsPath, suffixedFile);
				// An existing backup with the same suffix is overwritten.
				File.Copy(this._settingsPath,suffixedFile,true);
			}
		}

		/// <summary>
		/// Writes settings to text file for each value of the object.
		/// </summary>
		public void WriteToTextFile()
		{
			// The file is truncated and rewritten from scratch on every save. An exception part
			// way through leaves a partial file, since the writer is not disposed on that path.
			StreamWriter sw = new StreamWriter(this._settingsPath, false);
			if (TraceLogEx.traceSwitch.TraceVerbose) 	TraceLogEx.Write("WriteToTextFile: Saving settings to {0}", this._settingsPath);
			// This line must stay first, because the reader discards the first line without
			// looking at it.
			sw.WriteLine(string.Format("version={0}",this.version));
			sw.WriteLine(string.Format("airlineLogoHeight={0}",this.airlineLogoHeight));
			sw.WriteLine(string.Format("airlineLogoWidth={0}",this.airlineLogoWidth));
			sw.WriteLine(string.Format("airportLogoHeight={0}",this.airportLogoHeight));
			sw.WriteLine(string.Format("airportLogoWidth={0}",this.airportLogoWidth));
			sw.WriteLine(string.Format("predictionPeriod={0}",this.predictionPeriod));
			sw.WriteLine(string.Format("defaultFlapsHandle={0}",this.defaultFlapsHandle));
			sw.WriteLine(string.Format("airportMovementThreshold={0}",this.airportMovementThreshold));
			sw.WriteLine(string.Format("alwaysOnTopValue={0}",this.alwaysOnTopValue));
			sw.WriteLine(string.Format("isDepartureFlapsEnabled={0}",this.isDepartureFlapsEnabled));
			sw.WriteLine(string.Format("arrivalScheduleOffset={0}",this.arrivalScheduleOffset ));
			sw.WriteLine(string.Format("baggageReclaimPeriod={0}",this.baggageReclaimPeriod));
			sw.WriteLine(string.Format("removeDeparturesPeriod={0}",this.removeDeparturesPeriod));
			sw.WriteLine(string.Format("boardBackColour={0}",this.boardBackColour.ToArgb()));
			sw.WriteLine(string.Format("flightHeadingBackColour={0}",this.flightHeadingBackColour.ToArgb()));
			sw.WriteLine(string.Format("boardHeadingColour={0}",this.boardHeadingColour.ToArgb()));
			// Fonts are written as Bold,Name,Size,Italic, the order CreateFontObject reads back.
			sw.WriteLine(string.Format("boardHeadingFont={0},{1},{2},{3}",this.boardHeadingFont.Bold,this.boardHeadingFont.Name,this.boardHeadingFont.Size,this.boardHeadingFont.Italic));
			sw.WriteLine(string.Format("closedFlightPeriod={0}",this.closedFlightPeriod));
			sw.WriteLine(string.Format("finalCallExtendedPeriod={0}",this.finalCallExtendedPeriod));
			sw.WriteLine(string.Format("distancePrecision={0}",this.distancePrecision));
			sw.WriteLine(string.Format("chaseAltitudeOffset={0}",this.chaseAltitudeOffset));
			sw.WriteLine(string.Format("chaseInitialDistance={0}",this.chaseInitialDistance));
			sw.WriteLine(string.Format("chaseInitialBearing={0}",this.chaseInitialBearing));
			sw.WriteLine(string.Format("columnHeadingColour={0}",this.columnHeadingColour.ToArgb()));
			sw.WriteLine(string.Format("columnHeadingFont={0},{1},{2},{3}",this.columnHeadingFont.Bold,this.columnHeadingFont.Name,this.columnHeadingFont.Size,this.columnHeadingFont.Italic));
			sw.WriteLine(string.Format("rbiFont={0},{1},{2},{3}",this.rbiFont.Bold,this.rbiFont.Name,this.rbiFont.Size,this.rbiFont.Italic));
			sw.WriteLine(string.Format("fsDateFont={0},{1},{2},{3}",this.fsDateFont.Bold,this.fsDateFont.Name,this.fsDateFont.Size,this.fsDateFont.Italic));
			sw.WriteLine(string.Format("fsTimeFont={0},{1},{2},{3}",this.fsTimeFont.Bold,this.fsTimeFont.Name,this.fsTimeFont.Size,this.fsTimeFont.Italic));
			sw.WriteLine(string.Format("msgBoxFont={0},{1},{2},{3}",this.msgBoxFont.Bold,this.msgBoxFont.Name,this.msgBoxFont.Size,this.msgBoxFont.Italic));
			sw.WriteLine(string.Format("airportSelectionFont={0},{1},{2},{3}",this.airportSelectionFont.Bold,this.airportSelectionFont.Name,this.airportSelectionFont.Size,this.airportSelectionFont.Italic));
			// The enum is written by name, which Enum.Parse reads back.
			sw.WriteLine(string.Format("simTimePresentation={0}",this.simTimePresentation ));
			// The order of these three loops and of each list fixes the slot every column entry
			// reloads into, because the reader fills the lists by position.
			foreach (AIColumnProperties apColProps in this.arrColProps) 
				sw.WriteLine( apColProps.ToCDL("Arr"));
			foreach (AIColumnProperties apColProps in this.depColProps) 
				sw.WriteLine( apColProps.ToCDL("Dep"));
			foreach (AIColumnProperties apColProps in this.allColProps) 
				sw.WriteLine( apColProps.ToCDL("All"));
			sw.WriteLine(string.Format("disposeInterface={0}",this.disposeSimConnect));
			sw.WriteLine(string.Format("defaultNonBglArrTime={0}",this.defaultNonBglArrTime ));
			sw.WriteLine(string.Format("defaultNonBglDepTime={0}",this.defaultNonBglDepTime ));
			sw.WriteLine(string.Format("controlsBackColour={0}",this.controlsBackColour.ToArgb()));
			sw.WriteLine(string.Format("enableScrollBarsValue={0}",this.areScrollBarsEnabled));
			sw.WriteLine(string.Format("isShadowFollowChaseEnabledForNonBGL={0}",this.isShadowFollowChaseEnabledForNonBGL));
			sw.WriteLine(string.Format("enforceApproachSeparation={0}",this.enforceApproachSeparation ));
			sw.WriteLine(string.Format("autoLayout={0}",this.autoLayout));
			sw.WriteLine(string.Format("fsArrivalsKey={0}",this.fsArrivalsKey ));
			sw.WriteLine(string.Format("fsDeparturesKey={0}",this.fsDeparturesKey ));
			sw.WriteLine(string.Format("fsNextKey={0}",this.fsNextKey));
			sw.WriteLine(string.Format("fsPreviousKey={0}",this.fsPreviousKey));
			sw.WriteLine(string.Format("stbObsToggleSideKey={0}",this.stbObsToggleSideKey));
			sw.WriteLine(string.Format("stbObsZoomInKey={0}",this.stbObsZoomInKey));
			sw.WriteLine(string.Format("stbObsZoomOutKey={0}",this.stbObsZoomOutKey));
			sw.WriteLine(string.Format("followAndShadowCameraEx={0}",this.followAndShadowCameraEx));
			sw.WriteLine(string.Format("hideDepartedDepartures={0}",this.hideDepartedDepartures));
			sw.WriteLine(string.Format("listAirportsOutsideBubble={0}",this.listAirportsOutsideBubble));
			sw.WriteLine(string.Format("minimumSeparation={0}",this.minimumSeparation));
			sw.WriteLine(string.Format("remainsInViewPeriod={0}",this.remainsInViewPeriod));
			sw.WriteLine(string.Format("hideNotInService={0}",this.hideNotInService));
			sw.WriteLine(string.Format("hideIncomplete={0}",this.hideIncomplete));
			sw.WriteLine(string.Format("ut2Enabled={0}",this.ut2Enabled));
			sw.WriteLine(string.Format("autoDock={0}",this.autoDock));
			sw.WriteLine(string.Format("airportSample={0}",this.airportSample));
			sw.WriteLine(string.Format("aiPackage={0}",this.aiPackage));			
			sw.WriteLine(string.Format("displayMode={0}",this.displayMode));
			sw.WriteLine(string.Format("alternateColourColumn={0}",this.alternateColourColumn));
			sw.WriteLine(string.Format("foldToUpperCase={0}",this.foldToUpperCase));
			sw.WriteLine(string.Format("alternateColumnColour={0}",this.alternateColumnColour.ToArgb()));
			sw.WriteLine(string.Format("enableContextColours={0}",this.enableContextColours));
			sw.WriteLine(string.Format("boardingTextColours={0}",this.boardingTextColours.ToString()));
			sw.WriteLine(string.Format("departedTextColours={0}",this.departedTextColours.ToString()));
			sw.WriteLine(string.Format("arrivedTextColours={0}",this.arrivedTextColours.ToString()));
			sw.WriteLine(string.Format("delayedTextColours={0}",this.delayedTextColours.ToString()));
			sw.WriteLine(string.Format("cancelledTextColours={0}",this.cancelledTextColours.ToString()));
			sw.WriteLine(string.Format("row1BackColour={0}",this.row1BackColour.ToArgb()));
			sw.WriteLine(string.Format("row2BackColour={0}",this.row2BackColour.ToArgb()));
			sw.WriteLine(string.Format("rowTextColour={0}",this.rowTextColour.ToArgb()));
			sw.WriteLine(string.Format("rowTextFont={0},{1},{2},{3}",this.rowTextFont.Bold,this.rowTextFont.Name,this.rowTextFont.Size,this.rowTextFont.Italic));
			sw.WriteLine(string.Format("showTodaysDataOnly={0}",this.showTodaysDataOnly));
			sw.WriteLine(string.Format("autoSelectAirport={0}",this.autoSelectAirportDeprecated));
			sw.WriteLine(string.Format("autoConnect={0}",this.autoConnect));
			sw.WriteLine(string.Format("autoFollowAirport={0}",this.autoFollowAirport));
			sw.WriteLine(string.Format("terminatedArrivalPeriod={0}",this.terminatedFlightPeriod));
			sw.WriteLine(string.Format("hideDuplicates={0}",this.hideDuplicates));
			sw.WriteLine(string.Format("userLogoPath={0}",this.userLogoPath));
			sw.WriteLine(string.Format("warpDecisionPoint={0}",this.warpDecisionPoint));
			sw.WriteLine(string.Format("delayedDeparturePeriod={0}",this.delayedFlightPeriod));
			sw.WriteLine(string.Format("language={0}",this.language));
			sw.WriteLine(string.Format("languageCode={0}",this.languageCode));
			sw.WriteLine(string.Format("notInServicePeriod={0}",this.notInServicePeriod));
			sw.WriteLine(string.Format("recoverTaxiInKill={0}",this.recoverTaxiInKill));
			sw.WriteLine(string.Format("recoverStuckAircraft={0}",this.recoverStuckAircraft));
			sw.WriteLine(string.Format("switchViewForShadow={0}",this.switchViewForShadow));
			sw.WriteLine(string.Format("useSTBServerForDeleteAI={0}",this.useSTBServerForDeleteAI));
			sw.WriteLine(string.Format("followAIDistance={0}",this.followAiDistance));
			// hideIncomplete appears twice in the output. The reader simply applies the later
			// line, which holds the same value.
			sw.WriteLine(string.Format("hideIncomplete={0}",this.hideIncomplete));
			// The key spelling here differs in case from the "hideNotInService" case the reader
			// matches, and the switch compares case-sensitively, so only the earlier line is
			// loaded.
			sw.WriteLine(string.Format("hideNotInservice={0}",this.hideNotInService));
			sw.WriteLine(string.Format("honourIfrSliders={0}",this.honourIfrSliders));
			sw.WriteLine(string.Format("honourVfrSliders={0}",this.honourVfrSliders));
			sw.WriteLine(string.Format("enableAIObserver={0}",this.enableAIObserver));
			sw.WriteLine(string.Format("flybyClosestDistanceFactor={0}",this.flybyClosestDistanceFactor));
			sw.WriteLine(string.Format("flybyGroundAltitudeOffset={0}",this.flybyGroundAltitudeOffset));
			sw.WriteLine(string.Format("flybyAirbourneAltitudeOffset={0}",this.flybyAirbourneAltitudeOffset));
			sw.WriteLine(string.Format("transparency={0}",this.transparency));
			sw.WriteLine(string.Format("finalCallEvent={0}",this.finalCallEvent));
			sw.WriteLine(string.Format("f1HotKeyCommand={0}",this.f1HotKeyCommand));
			sw.WriteLine(string.Format("f2HotKeyCommand={0}",this.f2HotKeyCommand));
			sw.WriteLine(string.Format("f3HotKeyCommand={0}",this.f3HotKeyCommand));
			sw.WriteLine(string.Format("f4HotKeyCommand={0}",this.f4HotKeyCommand));
			sw.WriteLine(string.Format("f5HotKeyCommand={0}",this.f5HotKeyCommand));
			sw.WriteLine(string.Format("f6HotKeyCommand={0}",this.f6HotKeyCommand));
			sw.WriteLine(string.Format("f7HotKeyCommand={0}",this.f7HotKeyCommand));
			sw.WriteLine(string.Format("f8HotKeyCommand={0}",this.f8HotKeyCommand));
			sw.WriteLine(string.Format("f9HotKeyCommand={0}",this.f9HotKeyCommand));
			sw.WriteLine(string.Format("f10HotKeyCommand={0}",this.f10HotKeyCommand));
			sw.WriteLine(string.Format("f11HotKeyCommand={0}",this.f11HotKeyCommand));
			sw.WriteLine(string.Format("f12HotKeyCommand={0}",this.f12HotKeyCommand));
			
						
			sw.Close();
			// Cleared only after the file is closed, so an exception while writing leaves the flag
			// set.
			this.unSavedValues = false;
		}

		public void CopyViewToSettings(STBClient.FlightView view)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbSettings.CopyViewToSettings() view:"+view.ToString());
			// A view with no context has no column list to copy into, so nothing is recorded.
			if(view.listType==STBClient.VIEW_CONTEXT.NO_VALUE)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbSettings.CopyViewToSettings() View Context no value.");
				return;
			}
			DataGridView grid = view.grid;
			// Grid columns are mapped to settings by position i, not by name. This relies on the
			// grid having its columns in the same order as the list, and on the grid having no
			// more columns than the list holds.
			for (int i = 0; i < grid.Columns.Count; i++)
			{
				AIColumnProperties props = null;
				if(view.listType==STBClient.VIEW_CONTEXT.ARRIVALS)
					props = (AIColumnProperties)this.arrColProps[i];				
				else if(view.listType==STBClient.VIEW_CONTEXT.DEPARTURES)
					props = (AIColumnProperties)this.depColProps[i];
				else if(view.listType==STBClient.VIEW_CONTEXT.ALL)
					props = (AIColumnProperties)this.allColProps[i];
				// Only width, name and order mark the settings unsaved. A visibility change alone
				// is copied below without setting the flag.
				if(props.width!=grid.Columns[i].Width 
					|| props.name!=grid.Columns[i].Name
					|| props.displayIndex!=grid.Columns[i].DisplayIndex)
				{
					if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbSettings.CopyViewToSettings() UnsavedChanges = true");
					this.unSavedValues = true;
				}
				props.visible=grid.Columns[i].Visible;
				props.width=grid.Columns[i].Width;
				props.name=grid.Columns[i].Name;
				props.displayIndex=grid.Columns[i].DisplayIndex;
			}
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbSettings.CopyViewToSettings()");
		}
		public void CopySettingsToView(STBClient.FlightView view)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbSettings.CopySettingsToView() View:"+view.ToString());
			ArrayList arr = null;
			if(view.listType==STBClient.VIEW_CONTEXT.ARRIVALS)
				arr = this.arrColProps;
			else if(view.listType==STBClient.VIEW_CONTEXT.DEPARTURES)
				arr = this.depColProps;
			else if(view.listType==STBClient.VIEW_CONTEXT.ALL)
				arr = this.allColProps;
			else
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbSettings.CopySettingsToView() View Context No Value.");
				return;
			}

			// Every column is hidden first, so any column without a usable settings entry stays
			// hidden, instead of keeping whatever visibility it had.
			foreach(DataGridViewColumn aCol in view.grid.Columns)
			{
				aCol.Visible = false;
			}
			
			/// For each entry in the column settings for an airport move them to where they have to be in the display
			/// controller.
			AIColumnProperties[] propsArray = new AIColumnProperties[arr.Count];
			// Entries are placed into slots by their display index, so DisplayIndex is later
			// assigned in ascending order. Two entries with the same index leave only the later
			// one. An index at or beyond the list count is dropped, which keeps a column hidden
			// after the column count shrinks.
			for(int i=0;i<arr.Count;i++)
			{
				AIColumnProperties props = (AIColumnProperties)arr[i];
				/// Avoid having a column reappear when the column count is reduced.
				if(props.displayIndex<propsArray.Length)
					propsArray[props.displayIndex]=props;
				else
				{
					if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("CopySettingsToView: Invalid column from user settings {0}",props.ToString());
				}				
			}

			for(int i=0;i<propsArray.Length;i++)
			{
				if(propsArray[i]!=null)
				{
					// A saved name the grid does not have returns null from the name indexer, so
					// that entry is skipped.
					DataGridViewColumn aColumn = view.grid.Columns[propsArray[i].name];
					if(aColumn==null)
					{
						if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("CopySettingsToView: Attempted to process a non-existant column {0} read from the saved settings file.",propsArray[i].name);
						continue;
					}

					aColumn.Visible = propsArray[i].visible;
					aColumn.DisplayIndex = propsArray[i].displayIndex;
					// The logo column always takes its width from the logo setting plus margin,
					// ignoring any saved width, so resizing logos resizes the column.
					if(propsArray[i].name==STBClient.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO.ToString())
					{
						aColumn.Width = GetAirlineLogoWidthWithMargin();						
						if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("CopySettingsToView() Airline Logo Column Properties: {0}",propsArray[i].ToString());
					}
					else
					{
						// Hidden columns are saved with width 0; Windows Forms raises it to the
						// column's minimum width, Mono throws, so the minimum is given here.
						aColumn.Width = Math.Max(propsArray[i].width, aColumn.MinimumWidth);
						if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("CopySettingsToView() Column Properties: {0}",propsArray[i].ToString());
					}
				}
			}
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbSettings.CopySettingsToView()");
		}

		/// <summary>
		/// Used both for the logo column width and by callers that size the logo column.
		/// </summary>
		public int GetAirlineLogoWidthWithMargin()
		{
			// Adds a fixed 5 pixel margin to the logo width, e.g. the default 125 gives a 130
			// pixel column.
			return this.airlineLogoWidth+5;
		}

		/// <summary>
		/// columnIndex is used as a list position, which holds because the lists are built in enum
		/// order starting at 0. Any other context leaves aCol null and the assignment below throws.
		/// </summary>
		private void ChangeColumnProperties(STBClient.VIEW_CONTEXT context, STBClient.AI_DATA_TABLE_COLUMNS columnIndex, bool visible, ushort displayIndex, ushort width)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(string.Format("> StbSettings.ChangeColumnProperties() context:{0}, columnIndex:{1}, visible: {2}, displayIndex:{3}, width: {4}",context,columnIndex,visible,displayIndex,width));
			AIColumnProperties aCol = null;
			if(context==STBClient.VIEW_CONTEXT.ARRIVALS)
				aCol = (AIColumnProperties)this.arrColProps[(int)columnIndex];				
			else if(context==STBClient.VIEW_CONTEXT.DEPARTURES)
				aCol = (AIColumnProperties)this.depColProps[(int)columnIndex];
			else if(context==STBClient.VIEW_CONTEXT.ALL)
				aCol = (AIColumnProperties)this.allColProps[(int)columnIndex];

			aCol.visible = visible;
			aCol.displayIndex = displayIndex;
			aCol.width = width;
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbSettings.ChangeColumnProperties() "+aCol.ToString());
		}

		public void SetDefaultColumnDefinitions(STBClient.VIEW_CONTEXT context)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbSettings.SetDefaultColumnDefinitions() context:"+context.ToString());
			ArrayList arr = null;
			if(context==STBClient.VIEW_CONTEXT.ARRIVALS)
				arr = this.arrColProps;
			else if(context==STBClient.VIEW_CONTEXT.DEPARTURES)
				arr = this.depColProps;
			else if(context==STBClient.VIEW_CONTEXT.ALL)
				arr = this.allColProps;
			
			// The 39 entries are created only on first use, one per AI_DATA_TABLE_COLUMNS value 0
			// to 38, named from the enum. Later calls, including the reset in ReadFromTextFile,
			// only rewrite the existing entries.
			if(arr.Count==0)
			{
				// 39 must equal the number of AI_DATA_TABLE_COLUMNS members. With fewer members
				// the extra names are null, and with more the extra columns have no entry.
				for(int i=39,ii=0;ii<i;ii++)
				{
					AIColumnProperties aCol = new AIColumnProperties();
					aCol.name = Enum.GetName(typeof(STBClient.AI_DATA_TABLE_COLUMNS),ii);
					arr.Add(aCol);
				}
			}			

			// Display indices start at 1, and the 38 calls below take slots 1 to 38. Slot 0 is
			// left unassigned and the highest index stays under the list count of 39, so
			// CopySettingsToView accepts them all.
			ushort index = 1;
			// The call order below sets the default left-to-right order on the board. Inserting a
			// call shifts every later column by one.
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME,true,index++,90);
            ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME,true,index++,85);
			// PUBLIC_AIRLINE_NAME
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME,false,index++,150);
			// AIRLINE_LOGO
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO,true,index++,this.airlineLogoWidth);
			// ATC_AIRLINE_NAME
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME,false,index++,125);
			// TB_FLIGHT_NUMBER
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER,true,index++,70);
			// DEPARTURE_AIRPORT_DESCRIPTION
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION,true,index++,200);
			// DEPARTURE_AIRPORT_ICAO
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO,false,index++,55);
			// ARRIVAL_AIRPORT_DESCRIPTION
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION,true,index++,200);
			// ARRIVAL_AIRPORT_ICAO 
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO,false,index++,55);
			// DEPARTURE_STATE
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION,true,index++,150);
			// ARRIVAL_STATE_DESCRIPTION
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION,true,index++,150);
			// DEPARTURE_PARKING 
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING,true,index++,90);
			// ARRIVAL_PARKING 
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING,true,index++,90);
			// DEPARTURE_RUNWAY
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY,true,index++,70);
			// ARRIVAL_RUNWAY
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY,true,index++,70);
			// AIRCRAFT_TYPE 
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE,true,index++,125);
			// AIRCRAFT_TITLE 
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE,false,index++,175);
			// ATC_ID
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.ATC_ID,true,index++,105);
			// NLS_FLIGHT_TYPE
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE,false,index++,100);
			// ARRIVAL_DISTANCE 
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE,true,index++,80);
			// DEPARTURE_DISTANCE 
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE,true,index++,80);
			// ALTITUDE 
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.ALTITUDE,true,index++,70);
			// SPEED 
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.SPEED,true,index++,60);			
			// HEADING 
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.HEADING,true,index++,65);
			// NLS_FS_STATE
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.NLS_FS_STATE,false,index++,100);
			// FS_OBJECT_ID 
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID,false,index++,60);
			// UT2_DB_ID 
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.UT2_DB_ID,false,index++,60);
			// USER_AI_DISTANCE
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.USER_AI_DISTANCE,true,index++,80);
			/// Always invisible columns begin from here.
			// SCHEDULED_ARRIVAL_ABSOLUTE_TIME	
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME,false,index++,0);
			// SCHEDULED_DEPARTURE_ABSOLUTE_TIME	
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME,false,index++,0);
			// ARRIVAL_DAY_OF_THE_WEEK
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK,false,index++,0);
			// DEPARTURE_DAY_OF_THE_WEEK
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK,false,index++,0);
			// DEPARTED_FROM_VIEW
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW,false,index++,0);
			// IS_A_DUPLICATE
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.IS_A_DUPLICATE,false,index++,0);
			// INTERNAL_FLIGHT_DETAILS
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS,false,index++,0);
			// COM1_FREQUENCY
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.COM1_FREQUENCY,false,index++,0);
			// FLIGHT_TYPE
			ChangeColumnProperties(context,STBClient.AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE,false,index++,0);

			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbSettings.SetDefaultColumnDefinitions()");
		}

        private Keys ConvertToKeyEnum(string keyName)
        {
            string str;
            string[] tokens = keyName.Split(new char[] { '+' });
            if (tokens.Length == 0) str = keyName; else str = tokens[tokens.Length - 1];
            // Only the text after the last '+' is parsed, so "Ctrl+F10" yields Keys.F10 and the
            // modifier is dropped. A name that is not a Keys member makes Enum.Parse throw, and a
            // null name throws before the split. Split always returns at least one token, so the
            // else branch is the one taken.
            Keys keyVar = (Keys)Enum.Parse(typeof(Keys), str);
            return keyVar;
        }
	}
    #endregion ValueObject
}
