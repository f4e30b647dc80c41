/*
 * Holds three time intervals for one day, Hours1, Hours2 and OptimalHours, each exposed through a
 * get and set property.
 */
using Ixleria.Core.Types;

namespace Pharma.Entities
{
    public class DayLabourHours
    {
        protected TimeInterval hours1;
        protected TimeInterval hours2;
        protected TimeInterval optimalHours;

        public DayLabourHours(TimeInterval _hours1, TimeInterval _hours2, TimeInterval _optimalHours)
        {
            hours1 = _hours1;
            hours2 = _hours2;
            optimalHours = _optimalHours;
        }

        public TimeInterval Hours1
        {
            get { return hours1; }
            set 
            {
                // Each setter replaces null with TimeInterval.Empty. The constructor stores its
                // arguments unchanged, so a null passed there remains until a setter runs.
                if (value == null)
                    hours1 = TimeInterval.Empty;
                else
                    hours1 = value;
            }
        }

        public TimeInterval Hours2
        {
            get { return hours2; }
            set 
            {
                if (value == null)
                    hours2 = TimeInterval.Empty;
                else
                    hours2 = value;
            }
        }

        public TimeInterval OptimalHours
        {
            get { return optimalHours; }
            set 
            {
                if (value == null)
                    optimalHours = TimeInterval.Empty;
                else
                    optimalHours = value;
            }
        }
    }
}
