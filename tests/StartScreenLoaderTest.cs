/*
 * Checks the start screen loader: each Update moves on to the next tip and loading image, and
 * NextLogo hands out the two logos once, in order, then returns null.
 */
using System.Collections.Generic;
using NUnit.Framework;

[TestFixture]
public class StartScreenLoaderTest
{
    [Test]
    public void TipsCycleAndLogosComeOnceInOrder()
    {
        var loader = new StartScreenLoader();
        Assert.AreEqual(2, loader.ScreenLogosCount);
        Assert.AreEqual(2, loader.showLogoTime);

        var tips = new List<string>();
        var images = new List<string>();
        for (int i = 0; i < 6; i++)
        {
            loader.Update();
            tips.Add(loader.CurrentAdvice);
            images.Add(loader.CurrentLoadingScreen.name);
        }
        // Six updates over three tips: the first three are the three tips in any order, and the
        // next three repeat that same order. The images alternate, so the first and third are
        // equal.
        CollectionAssert.AreEquivalent(tips.GetRange(0, 3), new[] { "Buy coal before a long run.", "A hired guard protects the train's cargo.", "Prices differ from town to town." });
        Assert.AreEqual(tips.GetRange(0, 3), tips.GetRange(3, 3));
        Assert.AreNotEqual(images[0], images[1]);
        Assert.AreEqual(images[0], images[2]);

        Assert.AreEqual("Publisher", loader.NextLogo().name);
        Assert.AreEqual("Studio", loader.NextLogo().name);
        Assert.IsNull(loader.NextLogo());
    }
}
