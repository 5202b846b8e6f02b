/// <summary>
/// Holds one bullet type's properties; Constant.getBulletProperties returns one per BulletType.
/// </summary>
public class BulletDTO
{
    public int MaxBulletHits;
}
