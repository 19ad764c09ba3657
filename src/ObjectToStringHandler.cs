/// <summary>
/// Callback signature taking any object and returning a string for it.
/// </summary>
public delegate string ObjectToStringHandler(object value);
