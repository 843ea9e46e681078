    /// <summary>
    /// Small conversions for time display and int-stored flags.
    /// </summary>
    public class Util
    {
        public static string ConvertToTime(int nTime)
        {
            // Example: 125 gives 2:05; minutes are not wrapped into hours, so 3725 gives 62:05.
            int nSecond = nTime % 60;
            int nMinute = nTime / 60;

            string sSecond = nSecond < 10 ? "0" + nSecond.ToString() : nSecond.ToString();

            return nMinute + ":" + sSecond;
        }

        public static bool ConvetIntToBool(int nValue)
        {
            // Only 1 maps to true; 0, 2 or -1 give false.
            return nValue == 1 ? true : false;
        }

        public static int ConvertBoolToInt(bool bValue)
        {
            return bValue ? 1 : 0;
        }


    }
