/*
 * Lists twenty harmonic data sets, ten amplitude and ten angle, one for each of the same ten
 * voltage and current channels, each tagged with its kind, its channel name and a number as text.
 */
using SMAH1.Attributes;


namespace RALNORIA.Base.Modbus.Online
{
    public enum HarmonicType
    {
        /// <summary>
        /// The numbers rise by 126 with each member in declaration order, from 40120 for
        /// AmplitudeVa to 42514 for AngleIn, so a member inserted between others breaks this
        /// spacing.
        /// </summary>
        [Descriptions("Amplitude", "Va", "40120")]
        AmplitudeVa,

        [Descriptions("Amplitude", "Vb", "40246")]
        AmplitudeVb,

        [Descriptions("Amplitude", "Vc", "40372")]
        AmplitudeVc,

        [Descriptions("Amplitude", "Vab", "40498")]
        AmplitudeVab,

        [Descriptions("Amplitude", "Vbc", "40624")]
        AmplitudeVbc,

        [Descriptions("Amplitude", "Vca", "40750")]
        AmplitudeVca,

        [Descriptions("Amplitude", "Ia", "40876")]
        AmplitudeIa,

        [Descriptions("Amplitude", "Ib", "41002")]
        AmplitudeIb,

        [Descriptions("Amplitude", "Ic", "41128")]
        AmplitudeIc,

        [Descriptions("Amplitude", "In", "41254")]
        AmplitudeIn,
      

        /// <summary>
        /// Angle members repeat the amplitude channel order and continue the sequence, so AngleVa
        /// is 41254 + 126 = 41380.
        /// </summary>
        [Descriptions("Angle", "Va", "41380")]
        AngleVa,

        [Descriptions("Angle", "Vb", "41506")]
        AngleVb,

        [Descriptions("Angle", "Vc", "41632")]
        AngleVc,

        [Descriptions("Angle", "Vab", "41758")]
        AngleVab,

        [Descriptions("Angle", "Vbc", "41884")]
        AngleVbc,

        [Descriptions("Angle", "Vca", "42010")]
        AngleVca,

        [Descriptions("Angle", "Ia", "42136")]
        AngleIa,

        [Descriptions("Angle", "Ib", "42262")]
        AngleIb,

        [Descriptions("Angle", "Ic", "42388")]
        AngleIc,

        [Descriptions("Angle", "In", "42514")]
        AngleIn,        
    }

}
