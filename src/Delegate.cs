/// <summary>
/// Callback signatures: one passes a single int value, the other takes no arguments.
/// </summary>
public delegate void OnValueChanged(int value);
public delegate void OnAction();
