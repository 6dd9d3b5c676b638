/*
 * Checks the GameConstants string, shuffle and deep-copy helpers on small inputs whose expected
 * results are written into the assertions.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class GameConstantsTests
{
    [Fact]
    public void Reverse_AndRemoveNumbersFromString()
    {
        Assert.Equal("cba", GameConstants.Reverse("abc"));
        Assert.Equal("Pickup_", GameConstants.RemoveNumbersFromString("Pickup_12"));
        // The hyphen is dropped along with the digit, not just the digit.
        Assert.Equal("ab", GameConstants.RemoveNumbersFromString("a-1b"));
    }

    [Fact]
    public void Shuffles_KeepEveryItem_AndASeededOneRepeats()
    {
        var numbers = Enumerable.Range(0, 20).ToList();
        GameConstants.ShuffleList(numbers);
        // Twenty items make an unchanged order unlikely. Sorting back to the original shows
        // nothing was lost or duplicated.
        Assert.NotEqual(Enumerable.Range(0, 20), numbers);
        Assert.Equal(Enumerable.Range(0, 20), numbers.OrderBy(n => n));

        const string letters = "abcdefghijklmnopqrst";
        var shuffled = GameConstants.ShuffleString(letters);
        Assert.NotEqual(letters, shuffled);
        Assert.Equal(letters, string.Concat(shuffled.OrderBy(c => c)));

        var seeded = GameConstants.ShuffleString(letters, new System.Random(5));
        Assert.NotEqual(letters, seeded);
        // The same seed, 5, must give the same shuffle on both calls.
        Assert.Equal(seeded, GameConstants.ShuffleString(letters, new System.Random(5)));
    }

    [Fact]
    public void DeepClone_GivesAnEqualButSeparateCopy()
    {
        var original = new List<int[]> { new[] { 1, 2 }, new[] { 3 } };
        var copy = GameConstants.DeepClone(original);
        Assert.Equal(original, copy);
        // Equal contents with a different inner array show the copy goes below the list itself.
        Assert.NotSame(original[0], copy[0]);
    }
}
