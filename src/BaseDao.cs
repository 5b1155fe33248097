/// <summary>
/// BaseDao
/// </summary>
public class BaseDao
{
  /// <summary>
  /// Common base for the data access classes.
  /// </summary>
  public BaseDao()
  {

  }
}
