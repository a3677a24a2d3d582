namespace dalmeTra.BlueMarbleM.Client.Global
{
    // The values are the category numbers of the string tables; some callers pass them as plain ints.
    public enum STR_CATEGORY
    {
        SC_BASE = 0,
        SC_MISC = 1,
        SC_SYSTEM = 15,
    }
}
