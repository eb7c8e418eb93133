/*
 * Holds the client's tunable settings as one shared instance. Each value starts at a built-in
 * default and can be replaced by an entry in a configuration file. The ConfigurationFile base
 * hands each stanza header and its value to ProcessStanza. ProcessStanza matches the header and
 * sends the text to a typed Set helper, a Color lookup, the data-source parser or a plain string
 * assignment. The helpers write into the backing fields by reference and report values that fail
 * to parse as warnings naming the keyword, the value and _configPath. Outside parsing, values are
 * exposed only through get-only properties.
 */
using System;
using System.Drawing;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;


namespace PELRENIX.STB.Client
{
	public class ClientConfigFile : ConfigurationFile
	{
		/// <summary>
		/// Parsed by name from the "[DataSource Override]" stanza. NO_VALUE stays in place when
		/// that stanza is absent or its value is not an exact member name.
		/// </summary>
		public enum USE_STB_DATASERVER_OVERRIDE : byte
		{
			NO_VALUE = 0,
			USE_DEFAULT,
			USE_STB_DATASERVER
		}

		/// <summary>
		/// Created once by the static constructor, which the runtime runs before Instance is first
		/// read. The private constructor keeps this the only instance.
		/// </summary>
		static readonly ClientConfigFile instance;


		/// <summary>
		/// Each numeric default below holds until its stanza is read. A value that fails to parse
		/// sets the field to 0, not back to this default, because TryParse clears its out argument
		/// on failure.
		/// </summary>
		private ushort _trafficRadius = 108;
		private ushort _preboardPeriod = 300;
		private ushort _delayedFlightPeriod = 120;
		private ushort _departureSlewPeriod = 120;
		private ushort _arrivalSlewPeriod = 600;
		private ushort _arrivalWarpPeriod = 600;
		private string _defaultFlightPrefix;

		/// <summary>
		/// Short and long thresholds come in matched pairs per quantity, each set by its own "...
		/// Epsilon Short" or "... Epsilon Long" stanza. Speed uses the "Airspeed True" names.
		/// </summary>
		private float _latitudeShortEpsilon = 0.001F;
		private float _longitudeShortEpsilon = 0.001F;
		private float _altitudeShortEpsilon = 1.0F;
		private float _headingShortEpsilon = 1.0F;
		private float _speedShortEpsilon = 1.0F;

		private float _latitudeLongEpsilon = 0.01F;
		private float _longitudeLongEpsilon = 0.01F;
		private float _altitudeLongEpsilon = 100.0F;
		private float _headingLongEpsilon = 5.0F;
		private float _speedLongEpsilon = 10.0F;

		private byte _followAIUpdatePeriod = 10;

		private Color _defaultLogoBackColor = Color.White;
		private Color _defaultLogoFontColor = Color.Black;
		private string _defaultLogoFontFamily = "Arial";
		private ushort _defaultLogoFontSize = 8;

		/// <summary>
		/// Set only from "[Blank FS Flight Numbers]". A value that fails to parse turns it false,
		/// the reverse of this default.
		/// </summary>
		private bool _blankFSFlightNumbers = true;
		/// <summary>
		/// Stays null unless the "[Override Current Directory]" stanza supplies a value.
		/// </summary>
		private string _overrideCurrentDirectory = null;
		
		private bool _buttonUseVisualStyleBackColor = true;
		/// <summary>
		/// Null until a "[Buttons]" entry of the form BackColor=... is read. It is kept as raw
		/// text, not converted to a Color.
		/// </summary>
		private string _buttonBackColor;

        protected bool        _traceSchedule  = false;

        private USE_STB_DATASERVER_OVERRIDE _overrideDataSource = USE_STB_DATASERVER_OVERRIDE.NO_VALUE;

		private ushort _sqliteBatchSize = 250;

		private bool _reportValidationExceptions = false;

		/// <summary>
		/// Held in a byte, so the configured value must be 0 to 255. "300" fails to parse and
		/// leaves 0.
		/// </summary>
		private byte _updateCheckPeriod = 14;

		private ushort _sleepDelayPeriod = 180;

		private ushort _sleepDelayDepartPeriod = 900;

		//**********************************************************************

		private ClientConfigFile()
		{
		}

		static ClientConfigFile()
		{
			instance = new ClientConfigFile();
		}

		//**********************************************************************

		public static ClientConfigFile Instance
		{
			get
			{
				return (instance);
			}
		}

		//**********************************************************************

		public ushort trafficRadius
		{
			get
			{
				return (_trafficRadius);
			}
		}

		public ushort preboardPeriod
		{
			get
			{
				return (_preboardPeriod);
			}
		}

		public ushort delayedFlightPeriod
		{
			get
			{
				return (_delayedFlightPeriod);
			}
		}

		public ushort departureSlewPeriod
		{
			get
			{
				return (_departureSlewPeriod);
			}
		}

		public ushort arrivalSlewPeriod
		{
			get
			{
				return (_arrivalSlewPeriod);
			}
		}

		public ushort arrivalWarpPeriod
		{
			get
			{
				return (_arrivalWarpPeriod);
			}
		}

		public string defaultFlightPrefix
		{
			get
			{
				return (_defaultFlightPrefix);
			}
		}

		public float latitudeShortEpsilon
		{
			get
			{
				return (_latitudeShortEpsilon);
			}
		}

		public float longitudeShortEpsilon
		{
			get
			{
				return (_longitudeShortEpsilon);
			}
		}

		public float altitudeShortEpsilon
		{
			get
			{
				return (_altitudeShortEpsilon);
			}
		}

		public float headingShortEpsilon
		{
			get
			{
				return (_headingShortEpsilon);
			}
		}

		public float speedShortEpsilon
		{
			get
			{
				return (_speedShortEpsilon);
			}
		}

		public float latitudeLongEpsilon
		{
			get
			{
				return (_latitudeLongEpsilon);
			}
		}

		public float longitudeLongEpsilon
		{
			get
			{
				return (_longitudeLongEpsilon);
			}
		}

		public float altitudeLongEpsilon
		{
			get
			{
				return (_altitudeLongEpsilon);
			}
		}

		public float headingLongEpsilon
		{
			get
			{
				return (_headingLongEpsilon);
			}
		}

		public float speedLongEpsilon
		{
			get
			{
				return (_speedLongEpsilon);
			}
		}

		public byte followAIUpdatePeriod
		{
			get
			{
				return (_followAIUpdatePeriod);
			}
		}

		public Color defaultLogoBackColor
		{
			get
			{
				return (_defaultLogoBackColor);
			}
		}

		public Color defaultLogoFontColor
		{
			get
			{
				return (_defaultLogoFontColor);
			}
		}

		public string defaultLogoFontFamily
		{
			get
			{
				return (_defaultLogoFontFamily);
			}
		}

		public ushort defaultLogoFontSize
		{
			get
			{
				return (_defaultLogoFontSize);
			}
		}

		public bool blankFSFlightNumbers
		{
			get
			{
				return (_blankFSFlightNumbers);
			}
		}

		public string overrideCurrentDirectory
		{
			get
			{
				return (_overrideCurrentDirectory);
			}
		}

		public bool buttonUseVisualStyleBackColor
		{
			get
			{
				return (_buttonUseVisualStyleBackColor);
			}
		}

		public string buttonBackColor
		{
			get
			{
				return (_buttonBackColor);
			}
		}

		public bool traceSchedule
		{
			get { return (_traceSchedule);}
		}

        public USE_STB_DATASERVER_OVERRIDE overrideDatabase
        {
			get { return (_overrideDataSource);}
        }

		public ushort sqlliteBatchSize
		{
			get { return (_sqliteBatchSize);}
		}

		public bool reportValidationExceptions
		{
			get { return (_reportValidationExceptions); }
		}

		public byte updateCheckPeriod
		{
			get { return (_updateCheckPeriod); }
		}

		public ushort sleepDelayPeriod
		{
			get { return (_sleepDelayPeriod); }
		}

		public ushort sleepDelayDepartPeriod
		{
			get { return (_sleepDelayDepartPeriod); }
		}

		//**********************************************************************

		protected override void ProcessStanza(string stanza, string value)
		{
			// Headers are matched by exact, case-sensitive comparison including the square
			// brackets. "[traffic radius]" or a header with extra spaces matches nothing and is
			// ignored silently. A header seen twice keeps the last value read.
			if (stanza == "[Traffic Radius]")
			{
				SetUInt16(ref _trafficRadius, value, stanza);
			}

			else if (stanza == "[Sleep Delay Period]")
			{
				SetUInt16(ref _sleepDelayPeriod, value, stanza);
			}

			else if (stanza == "[Arrival Slew Period]")
			{
				SetUInt16(ref _arrivalSlewPeriod, value, stanza);
			}

			else if (stanza == "[Preboard Period]")
			{
				SetUInt16(ref _preboardPeriod, value, stanza);
			}

			else if (stanza == "[Departure Slew Period]")
			{
				SetUInt16(ref _departureSlewPeriod, value, stanza);
			}

			else if (stanza == "[Default Flight Number Prefix]")
			{
				// String stanzas are stored exactly as given, with no trimming or validation.
				_defaultFlightPrefix = value;
			}

			else if (stanza == "[Airspeed True Epsilon Short]")
			{
				SetFloat(ref _speedShortEpsilon, value, stanza);
			}

			else if (stanza == "[Plane Latitude Epsilon Short]")
			{
				SetFloat(ref _latitudeShortEpsilon, value, stanza);
			}

			else if (stanza == "[Plane Longitude Epsilon Short]")
			{
				SetFloat(ref _longitudeShortEpsilon, value, stanza);
			}

			else if (stanza == "[Plane Altitude Epsilon Short]")
			{
				SetFloat(ref _altitudeShortEpsilon, value, stanza);
			}

			else if (stanza == "[Plane Heading Epsilon Short]")
			{
				SetFloat(ref _headingShortEpsilon, value, stanza);
			}

			else if (stanza == "[Airspeed True Epsilon Long]")
			{
				SetFloat(ref _speedLongEpsilon, value, stanza);
			}

			else if (stanza == "[Plane Latitude Epsilon Long]")
			{
				SetFloat(ref _latitudeLongEpsilon, value, stanza);
			}

			else if (stanza == "[Plane Longitude Epsilon Long]")
			{
				SetFloat(ref _longitudeLongEpsilon, value, stanza);
			}

			else if (stanza == "[Plane Altitude Epsilon Long]")
			{
				SetFloat(ref _altitudeLongEpsilon, value, stanza);
			}

			else if (stanza == "[Plane Heading Epsilon Long]")
			{
				SetFloat(ref _headingLongEpsilon, value, stanza);
			}

			else if (stanza == "[Follow AI Update Period]")
			{
				// The byte range applies here and to the update check period: "255" is accepted,
				// while "256" fails, warns and leaves 0.
				SetByte(ref _followAIUpdatePeriod, value, stanza);
			}

			else if (stanza == "[Software Update Check Period]")
			{
				SetByte(ref _updateCheckPeriod, value, stanza);
			}

			else if (stanza == "[Default Logo Back Color]")
			{
				// Color.FromName resolves known colour names such as "White". An unknown name
				// gives a Color whose ARGB value is all zero, and no warning is raised.
				_defaultLogoBackColor = Color.FromName(value);
			}

			else if (stanza == "[Default Logo Font Color]")
			{
				_defaultLogoFontColor = Color.FromName(value);
			}

			else if (stanza == "[Default Logo Font Family]")
			{
				_defaultLogoFontFamily = value;
			}

			else if (stanza == "[Default Logo Font Size]")
			{
				SetUInt16(ref _defaultLogoFontSize, value, stanza);
			}

			else if (stanza == "[Blank FS Flight Numbers]")
			{
				SetBoolean(ref _blankFSFlightNumbers, value, stanza);
			}

			else if (stanza == "[Override Current Directory]")
			{
				_overrideCurrentDirectory = value;
			}
			 
			else if (stanza == "[DataSource Override]")
			{
				// Unlike the numeric stanzas, a rejected value here leaves the previous setting
				// untouched and shows no warning.
				SetOverrideDataSource(value);
			}

			else if (stanza == "[SQLite Batch Size]")
			{
				SetUInt16(ref _sqliteBatchSize, value, stanza);
			}

			else if (stanza == "[Report Validation Errors As Exceptions]")
			{
				SetBoolean(ref _reportValidationExceptions, value, stanza);
			}

			else if(stanza == "[Buttons]")
			{
				// Each "[Buttons]" value is one key=value pair: "BackColor=Control" splits into
				// ["BackColor", "Control"]. Both recognised keys need the '=' and a right-hand
				// side, and any other key is ignored.
				string[] keyvalues = value.Split('=');
				// Convert.ToBoolean accepts only "True" or "False" in any case, with surrounding
				// whitespace allowed. Anything else throws FormatException, which is not caught
				// here.
				if(keyvalues[0].Equals("UseVisualStyleBackColor")) _buttonUseVisualStyleBackColor = Convert.ToBoolean(keyvalues[1]);
				else if (keyvalues[0].Equals("BackColor")) _buttonBackColor = keyvalues[1].ToString();
			}
		}

		/// <summary>
		/// All four Set helpers follow one pattern. TryParse writes its result straight into the
		/// referenced field, so success stores the parsed value and failure stores the type's
		/// default (false or 0). On failure, a warning naming the keyword, the raw value and
		/// _configPath is then passed to Language.Dialogue.
		/// </summary>
		private void SetBoolean(ref bool variable, string value, string stanza)
		{
			if (!bool.TryParse(value, out variable))
			{
				Language.Dialogue(string.Format("Configuration File Keyword '{0}' has an invalid value '{1}' in file '{2}'.", stanza, value, _configPath), Language.MsgSeverity.Warning, null);
			}
		}

		private void SetUInt16(ref ushort variable, string value, string stanza)
		{
			if (!ushort.TryParse(value, out variable))
			{
				Language.Dialogue(string.Format("Configuration File Keyword '{0}' has an invalid value '{1}' in file '{2}'.", stanza, value, _configPath), Language.MsgSeverity.Warning, null);
			}
		}

		private void SetFloat(ref float variable, string value, string stanza)
		{
			// float.TryParse uses the current culture, so whether "0.001" or "0,001" parses
			// depends on the machine's regional settings.
			if (!float.TryParse(value, out variable))
			{
				Language.Dialogue(string.Format("Configuration File Keyword '{0}' has an invalid value '{1}' in file '{2}'.", stanza, value, _configPath), Language.MsgSeverity.Warning, null);
			}
		}

		private void SetByte(ref byte variable, string value, string stanza)
		{
			if (!byte.TryParse(value, out variable))
			{
				Language.Dialogue(string.Format("Configuration File Keyword '{0}' has an invalid value '{1}' in file '{2}'.", stanza, value, _configPath), Language.MsgSeverity.Warning, null);
			}
		}

		private void SetOverrideDataSource(string value)
		{
			// Enum.IsDefined checks exact member names, case-sensitively. "USE_DEFAULT" is
			// accepted, while "use_default" or the numeric "1" is skipped, even though Parse would
			// have handled them.
			if (Enum.IsDefined(typeof(USE_STB_DATASERVER_OVERRIDE), value))
			{
				_overrideDataSource = (USE_STB_DATASERVER_OVERRIDE) Enum.Parse(typeof(USE_STB_DATASERVER_OVERRIDE), value, true);
			}
		}
	}

}
