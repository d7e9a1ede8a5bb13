/*
 * Checks that a run with no steps opens Cover and that a bad step or object name ends the run with
 * an ArgumentException naming it.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void CoverShowsTheMoneyOfTheDataFile()
    {
        string output = Run.Example();

        Assert.Contains("== scene Cover", output);
        // 1000 is the money read from the data file.
        Assert.Contains("moneyShow text=\"1000\"", output);
    }

    [Fact]
    public void UnknownStepOrObjectEndsTheRunSayingWhich()
    {
        Assert.Equal("Unknown step: jump", Assert.Throws<System.ArgumentException>(() => Run.Example("Cover", "jump")).Message);
        Assert.Equal("No active object named Nothing", Assert.Throws<System.ArgumentException>(() => Run.Example("click:Nothing")).Message);
    }
}
