/// <summary>
/// MasterGachaDao
/// </summary>
public class MasterGachaDao : BaseDao
{
  /// <summary>
  /// No queries yet.
  /// </summary>
  public MasterGachaDao() : base()
  {
  }
}
