/*
 * Static wrappers over the RequireSwitch DataLayer that read or set whether a field name or a UF
 * column is required.
 */
using System.Data;

namespace Ixleria.Core.Customization.RequireSwitch
{
    public class Services
    {
        /// <summary>
        /// Reads the Require column of the first row DataLayer returns. A field with no stored
        /// setting throws IndexOutOfRangeException.
        /// </summary>
        public static bool IsRequire(string fieldName)
        {
            DataRow fieldSetting = DataLayer.IsRequire(fieldName);
            return (bool)fieldSetting["Require"];
        }

        /// <summary>
        /// This reads a column named Required, while IsRequire reads one named Require.
        /// </summary>
        public static bool UF_IsRequire(string columnName)
        {
            DataRow fieldSetting = DataLayer.UF_IsRequire(columnName);
            return (bool)fieldSetting["Required"];
        }

        public static void SetRequireSwitchFieldValue(string fieldName, bool require)
        {
            DataLayer.SetRequireSwitchField(fieldName, require);
        }

        public static void UF_SetRequireSwitchFieldValue(string columnName, bool require)
        {
            DataLayer.UF_SetRequireSwitchField(columnName, require);
        }
    }
}
