namespace Sellania.IntelMKL
{
    /// <summary>
    /// Configuration parameters and values of the native FFT interface (mkl_dfti.h) that FFT
    /// passes to DftiCreateDescriptor and DftiSetValue.
    /// </summary>
    internal static class DFTI
    {
        /// <summary>Configuration parameter: in-place or out-of-place transform.</summary>
        internal const int PLACEMENT = 11;
        /// <summary>Configuration parameter: storage format of a real transform's result.</summary>
        internal const int PACKED_FORMAT = 21;
        /// <summary>Forward domain: complex input and output.</summary>
        internal const int COMPLEX = 32;
        /// <summary>Precision: double.</summary>
        internal const int DOUBLE = 36;
        /// <summary>Placement value: the result goes to the second array.</summary>
        internal const int NOT_INPLACE = 44;
        /// <summary>Packed format value: PACK.</summary>
        internal const int PACK_FORMAT = 55;
    }
}
