/*
 * Turns a count into short display text: up to 9999 it is written out in full, larger values are
 * divided down and shown with one decimal and a K, M or B suffix (T as well for long), and the top
 * of the range gives "LOTS".
 */
using System;

namespace HQClient
{
    public class HQTextifier
    {
        public static string Textify(int value)
        {
            string textified = null;
            // Held as a double so the divisions below keep their fraction: 25000 gives 25 and
            // "25.0K", and 1500000000 gives 1.5 and "1.5B".
            double textifyHolder = value;

            // Only Int32.MaxValue itself meets this test.
            if (value >= Int32.MaxValue)
            {
                textified = "LOTS";
            }
            else if (value > 999999999)
            {
                textifyHolder = textifyHolder / 1000000000;
                // string.Format uses the current culture, so the decimal separator may be a comma.
                textified = string.Format("{0:0.0}B", textifyHolder);
            }
            else if (value > 9999999)
            {
                textifyHolder = textifyHolder / 1000000;
                textified = string.Format("{0:0.0}M", textifyHolder);
            }
            else if (value > 9999)
            {
                textifyHolder = textifyHolder / 1000;
                textified = string.Format("{0:0.0}K", textifyHolder);
            }
            else
            {
                // Every negative value also ends here and is written out in full.
                textified = value.ToString();
            }
            return textified;
        }

        public static string Textify(long value)
        {
            string textified = null;
            double textifyHolder = value;

            if (value > 9999999999999999)
            {
                textified = "LOTS";
            }
            else if (value > 9999999999999)
            {
                textifyHolder = textifyHolder / 1000000000000;
                textified = string.Format("{0:0.0}T", textifyHolder);
            }
            else if (value > 9999999999)
            {
                // Unlike in the int overload, billions start only above 9,999,999,999, so
                // 1,500,000,000 passed as a long falls to the M branch and shows as "1500.0M".
                textifyHolder = textifyHolder / 1000000000;
                textified = string.Format("{0:0.0}B", textifyHolder);
            }
            else if (value > 9999999)
            {
                textifyHolder = textifyHolder / 1000000;
                textified = string.Format("{0:0.0}M", textifyHolder);
            }
            else if (value > 9999)
            {
                textifyHolder = textifyHolder / 1000;
                textified = string.Format("{0:0.0}K", textifyHolder);
            }
            else
            {
                textified = value.ToString();
            }
            return textified;
        }
    }
}
