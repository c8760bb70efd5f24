namespace SelsaRio.Config.ConfigurationMaster
{
    /// <summary>
    /// 常量
    /// </summary>
    public class ConstData
    {
        /// <summary>
        /// 行Zero
        /// </summary>
        public const int RowZero = 0;

        /// <summary>
        /// 行One
        /// </summary>
        public const int RowOne = 1;

        /// <summary>
        /// 行Two
        /// </summary>
        public const int RowTwo = 2;

        /// <summary>
        /// 行Three
        /// </summary>
        public const int RowThree = 3;

        /// <summary>
        /// 行Four
        /// </summary>
        public const int RowFour = 4;

        /// <summary>
        /// 行Five
        /// </summary>
        public const int RowFive = 5;

        /// <summary>
        /// 行Six
        /// </summary>
        public const int RowSix = 6;

        /// <summary>
        /// 行Seven
        /// </summary>
        public const int RowSeven = 7;

        /// <summary>
        /// 行Eight
        /// </summary>
        public const int RowEight = 8;

        /// <summary>
        /// 行Ten
        /// </summary>
        public const int RowTen = 10;

        /// <summary>
        /// 行Fourteen
        /// </summary>
        public const int RowFourteen = 14;

        /// <summary>
        /// 行Fifteen
        /// </summary>
        public const int RowFifteen = 15;

        /// <summary>
        /// 域Zero
        /// </summary>
        public const int ColumnZero = 0;

        /// <summary>
        /// 域One
        /// </summary>
        public const int ColumnOne = 1;

        /// <summary>
        /// 域Two
        /// </summary>
        public const int ColumnTwo = 2;

        /// <summary>
        /// 域Three
        /// </summary>
        public const int ColumnThree = 3;

        /// <summary>
        /// 域Four
        /// </summary>
        public const int ColumnFour = 4;

        /// <summary>
        /// 域Five
        /// </summary>
        public const int ColumnFive = 5;

        /// <summary>
        /// 域Six
        /// </summary>
        public const int ColumnSix = 6;

        /// <summary>
        /// 域Seven
        /// </summary>
        public const int ColumnSeven = 7;

        /// <summary>
        /// 域Eight
        /// </summary>
        public const int ColumnEight = 8;

        /// <summary>
        /// 域Nine
        /// </summary>
        public const int ColumnNine = 9;

        /// <summary>
        /// 域Ten
        /// </summary>
        public const int ColumnTen = 10;

        /// <summary>
        /// 域Twelve
        /// </summary>
        public const int ColumnTwelve = 12;

        /// <summary>
        /// 域Thirteen
        /// </summary>
        public const int ColumnThirteen = 13;

        /// <summary>
        /// 域Fourteen
        /// </summary>
        public const int ColumnFourteen = 14;

        /// <summary>
        /// 域Fifteen
        /// </summary>
        public const int ColumnFifteen = 15;

        /// <summary>
        /// 域TwoSixSix
        /// </summary>
        public const int ColumnTwoSixSix = 266;

        /// <summary>
        /// 域TwoEightTwo
        /// </summary>
        public const int ColumnTwoEightTwo = 282;
    }
}
