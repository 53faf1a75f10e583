/*
 * Holds fixed drawing dimensions for two flow meter body sizes, and SetMeterSize copies one set
 * into the config inherited from MeterClass. Each body has a length, a diameter, a loop counter
 * band and a ufoUL mark and space value. The custom body takes its values from literals in the
 * switch instead of from constants.
 */
using System.Windows.Forms;

using System.Diagnostics;
namespace drareria
{
    public class FlowMeterClass:MeterClass
    {
       #region measured dimensions for drawings

        #region BIO-20
        public const double DN20_LEN= 0.118;                    //Length
        public const double DN20_DIA= 0.01;                     //Diameter

        /// <summary>
        /// SetMeterSize does not copy the loop counter band into config. Only length, diameter,
        /// mark and space are written.
        /// </summary>
        public const int DN20_LOOPC = 52;                       //Loop counter position band

        /// <summary>
        /// SetMeterSize copies these into config.ufoUL._SMARK and _SSPACE. For DN20, mark and space
        /// are equal at 1000.
        /// </summary>
        public const int DN20_SMARK = 1000;
        public const int DN20_SSPACE = 1000;
        #endregion
        #region BIO-100

        public const double DN100_LEN = 0.09;                    //Length
        public const double DN100_DIA = 0.03;                    //Diameter

        public const int DN100_LOOPC = 60;                       //Loop counter position band

        public const int DN100_SMARK = 1500;
        public const int DN100_SSPACE = 1500;
        #endregion
        #endregion

        public FlowMeterClass():base()
        {
            Debug.WriteLine("FlowMeterClass: Constructor");
        }
        #region methods



        /// <summary>
        /// Writes the mechanical length and diameter and the ufoUL mark and space for the chosen
        /// body. A value outside the three cases leaves the config untouched.
        /// </summary>
        public void SetMeterSize(bodyType type)
        {
            switch (type)
            {
                case bodyType.DN20:
                    config.mechanical._LEN =DN20_LEN;
                    config.mechanical._DIA= DN20_DIA;
                    config.ufoUL._SMARK = DN20_SMARK;
                    config.ufoUL._SSPACE = DN20_SSPACE;
                    break;
                case bodyType.DN100:
                    config.mechanical._LEN = DN100_LEN;
                    config.mechanical._DIA = DN100_DIA;
                    config.ufoUL._SMARK = DN100_SMARK;
                    config.ufoUL._SSPACE = DN100_SSPACE;
                    break;
                // The custom body's mark (320) and space (480) differ, while both built-in bodies
                // use equal values.
                case bodyType.custom:
                    config.mechanical._LEN = 0.04;
                    config.mechanical._DIA = 0.005;
                    config.ufoUL._SMARK = 320;
                    config.ufoUL._SSPACE = 480;
                    break;
            }
        }
        #endregion
        public enum bodyType
        {
            DN20,
            DN100,
            custom
        }
        /// <summary>
        /// Nothing in this class reads shiftType; its members carry explicit values 1 to 3.
        /// </summary>
        public enum shiftType
        {
            TT = 1,
            shiftPath = 2,
            shiftPol = 3
        }
    }
}
