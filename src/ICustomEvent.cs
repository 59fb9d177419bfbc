/// <summary>
/// Marks the serializable UnityEvent types of this project.
/// </summary>
public interface ICustomEvent
{
}
