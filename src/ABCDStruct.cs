// Hash state words
internal struct ABCDStruct
{
    /// <summary>
    /// Four 32-bit words of running hash state.
    /// </summary>
    public uint A;
    public uint B;
    public uint C;
    public uint D;
}
