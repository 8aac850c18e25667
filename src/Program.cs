/*
 * Reads the first command-line argument as a flag and dispatches to helpers that set, delete, read
 * or list environment variables through Environment. -as and -rs act at machine scope, while -al,
 * -rl and -g act at user scope. A missing name or value surfaces as an IndexOutOfRangeException
 * from indexing args, which Main shows in an error message box. The helpers show SecurityException
 * the same way. Help text and values go to the console. No state is shared between calls.
 */
using System;
using System.Windows.Forms;

class Program{
    /// <summary>
    /// Only the first argument selects the action, by exact case-sensitive string match, so "-H"
    /// falls to the default branch; with no arguments the help text is printed.
    /// </summary>
    static void Main(string[] args)
    {
        if (args.Length == 0)
        {
                Help();
        }
        else
            switch (args[0])
            {
                case "-h":
                    Help();
                    break;
                case "-as":   //Add System Environment Variable
                    try
                    {
                        // Words after the value are ignored here, unlike -al, so a value with
                        // spaces must arrive as one quoted argument.
                        Add(args[1], args[2]);
                    }
                    catch (IndexOutOfRangeException e)
                    {
                        MessageBox.Show(Convert.ToString(e), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                case "-rs":   //Remove System Environment Variable
                    try
                    {
                        Remove(args[1]);
                    }
                    catch (IndexOutOfRangeException e)
                    {
                        MessageBox.Show(Convert.ToString(e), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                case "-al":   //Add Local Environment Variable
                    try
                    {
                        // Drops the flag and the name so the rest of the command line forms the
                        // value; for "-al FOO a b" NewArgs becomes ["a","b"] and final_string "a
                        // b".
                        string[] NewArgs = args;
                        // RemoveAt on an empty array returns an empty array, so "-al" alone passes
                        // both calls and fails only at args[1].
                        NewArgs = NewArgs.RemoveAt(0);
                        NewArgs = NewArgs.RemoveAt(0);
                        string final_string = "";
                        for (int i = 0; i < NewArgs.Length; i++)
                        {
                            final_string += (i > 0 ? " " : "") + NewArgs[i];
                        }
                        // With only "-al NAME" the value is an empty string, which
                        // SetEnvironmentVariable treats as a request to delete the user variable.
                        AddLocal(args[1], final_string);
                    }
                    catch (IndexOutOfRangeException e)
                    {
                        MessageBox.Show(Convert.ToString(e), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                case "-rl":   //Remove Local Environment Variable
                    try
                    {
                        RemoveLocal(args[1]);
                    }
                    catch (IndexOutOfRangeException e)
                    {
                        MessageBox.Show(Convert.ToString(e), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                case "-l":    //Print All Environment Variables
                    try
                    {
                        List();
                    }
                    catch (IndexOutOfRangeException e)
                    {
                        MessageBox.Show(Convert.ToString(e), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                case "-g":
                    try
                    {
                        get(args[1]);
                    }
                    catch (IndexOutOfRangeException e)
                    {
                        MessageBox.Show(Convert.ToString(e), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                default:
                    // An unknown flag shows an error box rather than the help text.
                    MessageBox.Show("Argument Error : args not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
    }

    static void Help()
    {
        System.Console.WriteLine("");
        System.Console.WriteLine("  -h / Print this help summary page.");
        System.Console.WriteLine("  -as (NAME) (VALUE) / Add System Environment Variable.");
        System.Console.WriteLine("  -rs (NAME) / Remove System Environment Variable.");
        System.Console.WriteLine("  -al (NAME) (VALUE) / Add Local Environment Variable.");
        System.Console.WriteLine("  -rl (NAME) / Remove Local Environment Variable.");
        System.Console.WriteLine("  -l / Print all Environment Vairables");
        System.Console.WriteLine("  -g (NAME) / Get a local Variable Environment");
    }

    /// <summary>
    /// Writes at machine scope; only SecurityException is caught here, so any other exception from
    /// SetEnvironmentVariable propagates out of Main.
    /// </summary>
    static void Add(string name, string value)
    {
        try
        {
            Environment.SetEnvironmentVariable(name, value, EnvironmentVariableTarget.Machine);
        }
        catch (System.Security.SecurityException e)
        {
            MessageBox.Show(Convert.ToString(e), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    static void Remove(string name)
    {
        try
        {
            // A null value deletes the machine-scope variable instead of setting it to empty.
            Environment.SetEnvironmentVariable(name, null, EnvironmentVariableTarget.Machine);
        }
        catch (System.Security.SecurityException e)
        {
            MessageBox.Show(Convert.ToString(e), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    static void AddLocal(string name, string value)
    {
        try
        {
            Environment.SetEnvironmentVariable(name, value, EnvironmentVariableTarget.User);
        }
        catch (System.Security.SecurityException e)
        {
            MessageBox.Show(Convert.ToString(e), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    static void RemoveLocal(string name)
    {
        try
        {
            Environment.SetEnvironmentVariable(name, null, EnvironmentVariableTarget.User);
        }
        catch (System.Security.SecurityException e)
        {
            MessageBox.Show(Convert.ToString(e), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    static void get(string name)
    {
        // Reads user scope only, so a variable added with -as is not found here; an unset name
        // yields null and prints just the leading blank line.
        System.Console.WriteLine("\n"+Environment.GetEnvironmentVariable(name, EnvironmentVariableTarget.User));
    }

    static void List()
    {
        try
        {
            // Without a target this reads the running process's own environment rather than the
            // user store, so it can list names that -g does not find.
            foreach (System.Collections.DictionaryEntry de in Environment.GetEnvironmentVariables())
            {
                System.Console.WriteLine("\n***********************************************\n");
                System.Console.WriteLine("  NAME    -> " + de.Key);
                System.Console.WriteLine("  VALUE   -> " + de.Value);
                System.Console.WriteLine("\n***********************************************\n");
            }
        }
        catch (System.Security.SecurityException e)
        {
            MessageBox.Show(Convert.ToString(e), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
