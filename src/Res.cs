namespace OEMEdit
{
    /// <summary>
    /// Resources shared by the program's windows.
    /// </summary>
    internal static class Res
    {
        // Full name of the OEMInformation registry key, as Registry.SetValue and Registry.GetValue take it.
        internal const string RPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\OEMInformation";
    }
}
