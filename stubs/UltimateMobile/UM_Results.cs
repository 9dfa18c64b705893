// Stand-in for the ads, billing and leaderboard plug-in's result types, with the members the
// scripts read.
public class UM_BaseResult
{
    public bool IsSucceeded;
    public UM_Error Error;
}

public sealed class UM_Error
{
    public string Description;
}

public sealed class UM_BillingConnectionResult : UM_BaseResult
{
    public string message;
}

public sealed class UM_LeaderboardResult : UM_BaseResult
{
}

public sealed class UM_InAppProduct
{
    public string id;
}

public sealed class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
}
