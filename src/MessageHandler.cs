/// <summary>
/// A subscriber of a MessageService message; receives the data the sender passed.
/// </summary>
public delegate void MessageHandler(params object[] a_data);
