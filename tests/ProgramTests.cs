/*
 * Runs the built program under mono as a child process and checks its console output, exit code,
 * error dialogs and stored registry files. Each test makes a fresh temporary directory and passes
 * it as both HOME and MONO_REGISTRY_PATH, so variables stored by one test are not seen by another.
 * Run reads all output, requires exit code 0 and splits the output into lines, while the error
 * cases instead wait for an Error window and dismiss it.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class ProgramTests
{
    static readonly string Exe = Path.Combine(AppContext.BaseDirectory, "../../../../src/bin/Debug/net48/Program.exe");

    static Process Start(string home, params string[] args)
    {
        var info = new ProcessStartInfo("mono") { RedirectStandardOutput = true };
        info.ArgumentList.Add(Exe);
        foreach (string arg in args)
        {
            info.ArgumentList.Add(arg);
        }
        info.Environment["HOME"] = home;
        info.Environment["MONO_REGISTRY_PATH"] = home;
        // Gives the -l listing a known entry whose NAME and VALUE lines the list test looks for.
        info.Environment["TEST_VARIABLE"] = "test value";
        return Process.Start(info);
    }

    static string[] Run(string home, params string[] args)
    {
        using (Process process = Start(home, args))
        {
            // Output is read to the end before waiting, so the child cannot block on a full pipe
            // while the test waits for it to exit.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
            return output.Split('\n');
        }
    }

    static string NewHome()
    {
        return Directory.CreateTempSubdirectory().FullName;
    }

    [Fact]
    public void NoArgumentPrintsTheOptionList()
    {
        string[] lines = Run(NewHome());
        Assert.Contains("  -h / Print this help summary page.", lines);
        Assert.Contains("  -g (NAME) / Get a local Variable Environment", lines);
    }

    [Fact]
    public void ListPrintsTheProcessEnvironment()
    {
        string[] lines = Run(NewHome(), "-l");
        int name = Array.IndexOf(lines, "  NAME    -> TEST_VARIABLE");
        Assert.True(name >= 0);
        Assert.Equal("  VALUE   -> test value", lines[name + 1]);
    }

    [Theory]
    [InlineData("-x")]
    [InlineData("-as", "NAME")]
    [InlineData("-al")]
    public void ErrorsOpenAnErrorMessageBox(params string[] args)
    {
        using (Process process = Start(NewHome(), args))
        {
            // Waits for a window titled exactly Error, focuses it and presses Return; timeout
            // stops the search after 30 seconds with a nonzero exit code.
            using (Process xdotool = Process.Start("timeout", "30 xdotool search --sync --name ^Error$ windowfocus --sync key Return"))
            {
                xdotool.WaitForExit();
                Assert.Equal(0, xdotool.ExitCode);
            }
            Assert.True(process.WaitForExit(30000));
            Assert.Equal(0, process.ExitCode);
        }
    }

    [Fact]
    public void LocalVariablesAreStoredReadAndRemoved()
    {
        string home = NewHome();
        Run(home, "-al", "LOCAL_VARIABLE", "hello", "world");
        // The stored words are expected back joined by a space on the second output line; after
        // removal that line is empty.
        Assert.Equal("hello world", Run(home, "-g", "LOCAL_VARIABLE")[1]);
        Run(home, "-rl", "LOCAL_VARIABLE");
        Assert.Equal("", Run(home, "-g", "LOCAL_VARIABLE")[1]);
    }

    [Fact]
    public void SystemVariablesAreStoredUnderTheMachineKeyAndRemoved()
    {
        string home = NewHome();
        // Mono keeps the machine key as lowercased directories under the registry path, with its
        // values in values.xml.
        string values = Path.Combine(home, "LocalMachine/system/currentcontrolset/control/session manager/environment/values.xml");
        Run(home, "-as", "SYSTEM_VARIABLE", "system_value");
        Assert.Contains("<value name=\"SYSTEM_VARIABLE\"\ntype=\"string\">system_value</value>", File.ReadAllText(values));
        Run(home, "-rs", "SYSTEM_VARIABLE");
        Assert.DoesNotContain("SYSTEM_VARIABLE", File.ReadAllText(values));
    }
}
