/*
 * Checks that SpecialModifiers and the debug flags load their contexts from assets with the
 * expected values, and that SpecialModifiers.Context returns the same instance on each read.
 */
using NUnit.Framework;

[TestFixture]
public class SpecialModifiersTest
{
    [Test]
    public void ContextsAreReadFromTheirAssets()
    {
        SpecialModifiersContext context = SpecialModifiers.Context;
        Assert.AreEqual(2, context.credits.Count);
        Assert.AreEqual("Programming", context.credits[1].Position);
        Assert.AreEqual(3, context.baseWMNPCAreaRechargeTime.SystemTimeSpan.TotalDays);
        Assert.AreEqual("Portland", context.startSceneName);
        Assert.AreSame(context, SpecialModifiers.Context);

        Assert.AreEqual("LocalizationLog", SpecialModifiersDebugFlags.Context.localizationLogFolder);
        Assert.IsTrue(SpecialModifiersDebugFlags.Context.handleCrashes);
    }
}
