using CacingBesarAlaska;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void InformationWaitsForPermissionsThenGoesStraightOn()
    {
        Assert.Contains("maenlahBtn", Start("Information") + Run("show"));
        Assert.Contains("Scene: Main Menu", Run("click maenlahBtn"));
        Assert.True(new RuntimePermissionManager().hasPermission(Permissions.ACCESS_FINE_LOCATION));

        Assert.Contains("Scene: Main Menu", Start("Information"));
    }
}
