namespace SelsaRio.DataParser.Common
{
    /// <summary>
    /// Device type codes as matched by ModelConfig and JsonModel. Matching is an exact,
    /// case-sensitive string comparison, so "030A" must keep its upper-case A. Each value must stay
    /// unique, because the codes are used as switch case labels and a duplicate would not compile.
    /// The first two characters group the families: 01 ITAG, 02 TempOD, 03 Alpha, 05.
    /// </summary>
    public class DeviceField
    {
        /// <summary>
        ///  = ITAG 3 PRO
        /// </summary>
        public const string ITAG3PRO = "0103";

        /// <summary>
        ///  = ITAG 3
        /// </summary>
        public const string ITAG3 = "0104";

        /// <summary>
        ///  = ITAG 4
        /// </summary>
        public const string ITAG4 = "0105";

        /// <summary>
        ///  = ITAG4TH
        /// </summary>
        public const string ITAG4TH = "0106";

        /// <summary>
        /// = ITAG 4 BIO
        /// </summary>
        public const string ITAG4BIO = "0107";

        /// <summary>
        /// = ITAG 4 SP
        /// </summary>
        public const string ITAG4SP = "0108";

        /// <summary>
        ///  <TempOD30>
        /// </summary>
        public const string TEMPOD30 = "0215";

        /// <summary>
        ///  <TempOD50X>
        /// </summary>
        public const string TEMPOD50X = "0216";

        /// <summary>
        /// No doc comment; like its neighbours, it gets a "%" battery suffix in GetBatterySymbole
        /// and StandardBattery.
        /// </summary>
        public const string TEMPOD100X = "0217";

        public const string TEMPOD200X = "0218";

        /// <summary>
        /// The B variants sit in the 020x range, apart from the 021x range of the plain X models.
        /// </summary>
        public const string TEMPOD20B = "0205";

        public const string TEMPOD50XB = "0206";

        public const string TEMPOD100XB = "0207";

        public const string TEMPOD200XB = "0208";

        /// <summary>
        /// Alpha TD80
        /// </summary>
        public const string ALPHATD80 = "0305";

        /// <summary>
        /// Alpha TD80S
        /// </summary>
        public const string ALPHATD80S = "030A";

        /// <summary>
        /// Alpha T30
        /// </summary>
        public const string ALPHAT30 = "0306";

        /// <summary>
        /// Alpha TH30
        /// </summary>
        public const string ALPHATH30 = "0307";

        /// <summary>
        /// Alpha T50X
        /// </summary>
        public const string ALPHAT50X = "0308";

        /// <summary>
        /// Alpha TUX
        /// </summary>
        public const string ALPHATUX = "0309";

        /// <summary>
        /// TempOD SP
        /// </summary>
        public const string TEMPODSP = "0211";

        /// <summary>
        /// TempOD MP
        /// </summary>
        public const string TEMPODMP = "0202";

        /// <summary>
        /// TempOD MP-X
        /// </summary>
        public const string TEMPODMPX = "0203";

        /// <summary>
        /// SlimGuard
        /// </summary>
        public const string TEMPOD1000 = "0501";

        /// <summary>
        /// SlimGuard-X
        /// </summary>
        public const string TEMPOD1000X = "0502";
    }
}
