/// <summary>
/// Generic event callback receiving the sender and update arguments typed by T.
/// </summary>
public delegate void ValueUpdatedEventHandler<T>(object sender, ValueUpdatedEventArgs<T> args);
