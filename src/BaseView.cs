/// <summary>
/// Base of the views: an event singleton on an object tagged "GameController".
/// </summary>
public class BaseView<T> : BaseSingletonEventControllerMonoBehaviour<T> where T : BaseView<T>
{
}
