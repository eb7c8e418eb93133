/*
 * Base class for the per-application, per-simulator registry stores: each subclass supplies only a
 * subkey path and a name. ConstructKey joins that subkey to a root chosen by item type,
 * HKEY_CURRENT_USER for ConfigWizardHasRun and HKEY_LOCAL_MACHINE for InstallPath. It opens the
 * key read-only for GetValue and writable, creating it when missing, for Set, Clear and Delete.
 * Items are stored as strings named after the enum member, and IsSet parses them back into a bool.
 * The two static helpers read keys owned by other programs and need no instance.
 */
using System;
using Microsoft.Win32;

using TraceLogEx = PELRENIX.STB.Messages.TraceLogEx; 

namespace PELRENIX.STB.Utilities
{
    public abstract class StbFamilyRegistry
    {
        protected const string subKeyRoot = @"Software\PelroRo\";        
        /// <summary>
        /// This key is opened under HKEY_CURRENT_USER by DoesFsxSeCoexist.
        /// </summary>
        private const string HKEY_STEAM_COEXISTANCE = @"Software\Microsoft\Microsoft Games\Flight Simulator - Steam Edition";

        protected abstract string GetSimAndAppSpecificSubKey();

        /// <summary>
        /// The subKey argument is used as a value name on the already-opened key. Absent values
        /// give null. Only UnauthorizedAccessException is caught and turned into null; a non-string
        /// value makes the cast throw InvalidCastException, which passes to the caller.
        /// </summary>
        public static string GetRegistryValue(RegistryKey key, string subKey)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> FileHelper.GetRegistryValue() key:{0}, subKey:{1}", key.ToString(), subKey);

            try
            {
                string result = ((string)key.GetValue(subKey, null));
                if (result == null)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("< FileHelper.GetRegistryValue: Key or SubKey does not exist.");
                    return null;
                }

                // Only leading and trailing NUL characters are removed, so stored text ending in a
                // terminator comes back as plain text that paths can be built from.
                result = result.Trim(new char[] { '\0' });

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< FileHelper.GetRegistryValue: Read {0}", result);
                return result;
            }
            catch (UnauthorizedAccessException uae)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< FileHelper.GetRegistryValue: Could not access {1}/{2}, UAC?\n\n{0}", uae.ToString(), key, subKey);
            }
            return null;
        }

        
        // The following looks only at the Current User, not data in all situations.  That's ok since Co-ex looks
        // to be user-specific anyway.
        public static bool DoesFsxSeCoexist()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> Registry.DoesFsxSeCoexist()");

            // CreateSubKey opens the key or creates it, so running this check can leave an empty
            // key behind. The else branch runs only if creation returns null.
            RegistryKey subkey = Registry.CurrentUser.CreateSubKey(HKEY_STEAM_COEXISTANCE);
            if (subkey != null)
            {
                object result = subkey.GetValue("Co-Existence");                

                if (result == null)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("< Registry.DoesFsxSeCoexist(): Returning false, key value does not exist.");
                    return false;
                }
                else if ((int)result == 1)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("< Registry.DoesFsxSeCoexist(): Returning true");
                    return true;
                }
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< Registry.DoesFsxSeCoexist():Returning false.");
                return false;
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< Registry.DoesFsxSeCoexist(): Returning false, failed to read key Software\\Microsoft\\Microsoft Games\\Flight Simulator - Steam Edition");
                return false;
            }
        }

        /// <summary>
        /// Member names double as registry value names through ToString, so renaming a member
        /// changes which value is read or written.
        /// </summary>
        public enum SubKeyItemType { InstallPath, ConfigWizardHasRun };

        /// <summary>
        /// The item type decides the hive: wizard state is kept per user, and the install path
        /// machine-wide. An undefined cast value gives null, which ConstructKey passes on.
        /// </summary>
        private static RegistryKey GetRootKey(SubKeyItemType itemType)
        {
            switch (itemType)
            {
                case SubKeyItemType.ConfigWizardHasRun:
                    return Registry.CurrentUser;
                case SubKeyItemType.InstallPath:
                    return Registry.LocalMachine;
            }
            return null;
        }

        /// <summary>
        /// An empty string (no subkey) and null (no value) both mean not set. Convert.ToBoolean
        /// accepts True or False in any case, with surrounding spaces. Anything else, such as "1",
        /// is logged and treated as false.
        /// </summary>
        public bool IsSet(SubKeyItemType itemType)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> Utilities.StbRegistry.IsSet() subKeyItemType:" + itemType.ToString());

            string value = GetValue(itemType);

            // i.e. if registry item not found, null is returned... 
            if (string.IsNullOrEmpty(value))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< Utilities.StbRegistry.IsSet() Item has no value, returning false");
                return false;
            }

            bool result;
            try
            {
                result = Convert.ToBoolean(value);
            }
            catch (Exception e)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< Utilities.StbRegistry.IsSet() Invalid item value {0}.  Exception:{1}", value, e.ToString());
                return false;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< Utilities.StbRegistry.IsSet(): Key value " + result.ToString());

            return result;
        }

        /// <summary>
        /// Writes the string True, which IsSet reads back as true.
        /// </summary>
        public void Set(SubKeyItemType subKey)
        {
            SetValue(subKey, Boolean.TrueString);
        }

        /// <summary>
        /// Writes False rather than removing the value, so afterwards GetValue returns False
        /// instead of null.
        /// </summary>
        public void Clear(SubKeyItemType subKey)
        {
            SetValue(subKey, Boolean.FalseString);
        }

        /// <summary>
        /// Opening the key as writable creates the subkey when it is missing, so a Delete can
        /// create an empty key. Passing false to DeleteValue makes a missing value a no-op.
        /// </summary>
        public void Delete(SubKeyItemType subKey)
        {
            RegistryKey registryKey = ConstructKey(subKey, true);

            if (registryKey == null)
                return;

            string itemToDelete = subKey.ToString();
            registryKey.DeleteValue(itemToDelete, false);

            registryKey.Close();
        }

        /// <summary>
        /// Returns null for an unrecognised item type, or when a read-only open finds no subkey. In
        /// writable mode a missing subkey is created.
        /// </summary>
        private RegistryKey ConstructKey(SubKeyItemType subKeyItemType, bool writeable)
        {            
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> StbRegistry.ConstructKey: subKeyItemType:{0}", subKeyItemType);

            string subKey = GetSimAndAppSpecificSubKey();

            RegistryKey rootKey = GetRootKey(subKeyItemType);

            if (rootKey == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("StbRegistry.ConstructKey: Unable to open key, attempting to create.");
                return null;
            }

            // For example, P3dV4StbDsRegistry with ConfigWizardHasRun opens
            // HKEY_CURRENT_USER\Software\PelroRo\STB-DS\P3DV4\V40.
            RegistryKey result = rootKey.OpenSubKey(subKey, writeable);
            if (result == null && writeable)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("StbRegistry.ConstructKey: Unable to open key, attempting to create.");
                result = rootKey.CreateSubKey(subKey);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< StbRegistry.ConstructKey: rootKey:{0}, subKey:{1}, key:{2}", rootKey, subKey, result);
            return result;
        }

        /// <summary>
        /// The value is written as a string under the enum member's name, which is the form
        /// GetValue and IsSet expect to read back.
        /// </summary>
        private void SetValue(SubKeyItemType subKeyItemType, string value)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> Utilities.StbRegistry.SetValue() ItemType:{0}, value:{1}", subKeyItemType, value);

            RegistryKey registryKey = ConstructKey(subKeyItemType, true);
            string itemToSet = subKeyItemType.ToString();

            registryKey.SetValue(itemToSet, value);
            registryKey.Close();
                      
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< Utilities.StbRegistry.SetValue()");
        }

        /// <summary>
        /// Returns an empty string when the subkey is absent, null when the subkey exists but the
        /// value does not, and otherwise the value's ToString. A DWORD would therefore come back as
        /// decimal text.
        /// </summary>
        public string GetValue(SubKeyItemType subKeyItemType)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> Utilities.StbRegistry.GetValue() Item:" + subKeyItemType.ToString());

            RegistryKey registryKey = ConstructKey(subKeyItemType, false);
            if (registryKey == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< Utilities.StbRegistry.GetValue(): null key, returing empty string.");
                return string.Empty;
            }

            string itemToGet = subKeyItemType.ToString();
            if (registryKey == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< Utilities.StbRegistry.GetValue(): Key does not extist; returning null.");
                return null;
            }

            object valueObject = registryKey.GetValue(itemToGet);
            if (valueObject == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< Utilities.StbRegistry.GetValue(): Item does not value; returning null.");
                return null;
            }
            string result = valueObject.ToString();

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< Utilities.StbRegistry.GetValue() : Value:" + result);
            return result;
        }

        /// <summary>
        /// Making this an abstract override of object.ToString forces every subclass to supply its
        /// own fixed name.
        /// </summary>
        public abstract override string ToString();
    }
}
