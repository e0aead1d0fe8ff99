/*
 * Maps a partner enum value to the relative path of its default schedule file. Each path starts
 * with a separator so FileUtil's Default readers can append it to the current directory.
 */
using ConfigConectorWebApi.Enums;


namespace ConfigConectorWebApi.Utils
{
    public static class MethodUtil
    { 
        #region RetornarPathFileByParceiro

        /// <summary>
        /// Returns a path only; whether the file exists is checked when it is read.
        /// </summary>
        public static string GetPathDefaultJsonScheduleByParceiros(EnumTypeParceiros parceiro)
        { 
            switch (parceiro)
            {
                case EnumTypeParceiros.ALEPH:
                    return "\\DefaultJson\\Schedules\\" + "DefaultSchedules_Aleph.json";
                case EnumTypeParceiros.E_PECAS:
                    return "\\DefaultJson\\Schedules\\" + "DefaultSchedules_EPecas.json";
                // Every other partner, including any enum value added later, falls back to the
                // BeltaroEcommerce file.
                default:
                    return "\\DefaultJson\\Schedules\\" + "DefaultSchedules_BeltaroEcommerce.json";

            }
        }
        #endregion

    }
}
