/// <summary>
/// Base of the models: a plain event singleton reached through Instance.
/// </summary>
public class BaseModel<T> : BaseSingletonEventModelMonoBehaviour<T> where T : new()
{
}
