namespace SelsaRio.DataParser
{
    /// <summary>
    /// Outcome of one parse. DataInfo holds the data and the error fields describe a failure.
    /// </summary>
    public class DordaRelDataResult
    {
        /// <summary>
        /// Parser result
        /// </summary>
        public DataMaster DataInfo { get; set; }

        public bool Status { get; set; }

        /// <summary>
        /// Parser Error Code
        /// </summary>
        public int? ErrorCode { get; set; }

        /// <summary>
        /// Parser Error Description
        /// </summary>
        public string ErrorMessage { get; set; }

        public DordaRelDataResult() { }
    }

    /// <summary>
    /// DataMaster with the raw DataS1 string added.
    /// </summary>
    public class UnitTestDeviceMaster : DataMaster
    {
        public string DataS1 { get; set; }

        public UnitTestDeviceMaster()
        {

        }
    }

}
