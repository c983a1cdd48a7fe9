/// <summary>
/// Gun subclass with an empty body, so it behaves exactly as Gun does.
/// </summary>
public class AV48 : Gun {
}
