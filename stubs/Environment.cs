// Stand-in for the machine and user variables that Windows stores in its registry, which
// System.Environment ignores under Mono on Linux: it keeps them in Mono's registry under the keys that Windows uses.
using System;
using Microsoft.Win32;

public static class Environment
{
    public static void SetEnvironmentVariable(string variable, string value, EnvironmentVariableTarget target)
    {
        using (RegistryKey key = Open(target))
        {
            if (string.IsNullOrEmpty(value))
            {
                key.DeleteValue(variable, false);
            }
            else
            {
                key.SetValue(variable, value);
            }
        }
    }

    public static string GetEnvironmentVariable(string variable, EnvironmentVariableTarget target)
    {
        using (RegistryKey key = Open(target))
        {
            return (string)key.GetValue(variable);
        }
    }

    public static System.Collections.IDictionary GetEnvironmentVariables()
    {
        return System.Environment.GetEnvironmentVariables();
    }

    static RegistryKey Open(EnvironmentVariableTarget target)
    {
        if (target == EnvironmentVariableTarget.Machine)
        {
            return Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\Session Manager\Environment");
        }
        // The Process target also lands here; System.Environment would change the running process
        // instead.
        return Registry.CurrentUser.CreateSubKey("Environment");
    }
}
