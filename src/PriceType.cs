/// <summary>
/// Says what a price counts; GameScene's 1 + i % 3 relies on this order.
/// </summary>
public enum PriceType
{
    Coins,
    BestScore,
    Hearts,
    HeadHits
}
