using Xunit;

public class BuildTests
{
    [Fact]
    public void Builds() { Assert.NotNull(typeof(UnityEngine.Object)); }
}
