namespace Nokia.Utilities
{
    /// <summary>
    /// A constant list of type int Bit flags
    /// </summary>
    public static class Bits
    {
        /// <summary>
        /// BIT 1
        /// </summary>
        public const int Bit1 = 1 << 0; 

        /// <summary>
        /// BIT 2
        /// </summary>
        public const int Bit2 = 1 << 1;  

        /// <summary>
        /// BIT 3
        /// </summary>
        public const int Bit3 = 1 << 2;  

        /// <summary>
        /// BIT 4
        /// </summary>
        public const int Bit4 = 1 << 3;  

        /// <summary>
        /// BIT 5
        /// </summary>
        public const int Bit5 = 1 << 4;  

        /// <summary>
        /// BIT 6
        /// </summary>
        public const int Bit6 = 1 << 5;  

        /// <summary>
        /// BIT 7
        /// </summary>
        public const int Bit7 = 1 << 6;  

        /// <summary>
        /// BIT 8
        /// </summary>
        public const int Bit8 = 1 << 7;  

        /// <summary>
        /// BIT 9
        /// </summary>
        public const int Bit9 = 1 << 8;  

        /// <summary>
        /// BIT 10
        /// </summary>
        public const int Bit10 = 1 << 9;  

        /// <summary>
        /// BIT 11
        /// </summary>
        public const int Bit11 = 1 << 10; 

        /// <summary>
        /// BIT 12
        /// </summary>
        public const int Bit12 = 1 << 11; 

        /// <summary>
        /// BIT 13
        /// </summary>
        public const int Bit13 = 1 << 12; 

        /// <summary>
        /// BIT 14
        /// </summary>
        public const int Bit14 = 1 << 13; 

        /// <summary>
        /// BIT 15
        /// </summary>
        public const int Bit15 = 1 << 14; 

        /// <summary>
        /// BIT 16
        /// </summary>
        public const int Bit16 = 1 << 15; 
    }
}
