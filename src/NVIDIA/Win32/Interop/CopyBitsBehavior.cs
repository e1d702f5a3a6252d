namespace NVIDIA.Win32.Interop
{
    /// <summary>
    /// Represents various copy-bits behaviors.
    /// </summary>
    public enum CopyBitsBehavior
    {
        /// <summary>
        /// Uses the default behavior.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Never copies bits.
        /// </summary>
        NeverCopyBits = 1,

        /// <summary>
        /// Always copies bits.
        /// </summary>
        AlwaysCopyBits = 2,

        /// <summary>
        /// Copies bits and repaints.
        /// </summary>
        CopyBitsAndRepaint = 3,
    }
}
