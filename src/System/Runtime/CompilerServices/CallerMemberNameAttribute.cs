namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Allows the caller member name to be passed on the .NET Framework 4.0
    /// </summary>
    internal sealed class CallerMemberNameAttribute : Attribute
    {
    }
}
