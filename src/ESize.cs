/// <summary>
/// Three sizes, Small, Medium and Big, with default values zero to two.
/// </summary>
public enum ESize { Small, Medium, Big }
