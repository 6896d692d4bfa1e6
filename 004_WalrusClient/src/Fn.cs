/// <summary>
/// Functions the client passes around: a factory, and functions of two or four arguments.
/// </summary>
public delegate TResult Fn<TResult>();

public delegate TResult Fn<T1, T2, TResult>(T1 arg1, T2 arg2);

public delegate TResult Fn<T1, T2, T3, T4, TResult>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);
