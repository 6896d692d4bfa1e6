/*
 * Declares callback signatures for completion, transfer progress, rectangles, item changes,
 * boolean state changes and cancel requests; the cancel handler takes System.ComponentModel's
 * CancelEventArgs.
 */
using System.ComponentModel;

public delegate void CompletionCallback();

public delegate void ItemAction(TransferProgressEventArgs e);

public delegate void RectangleAction(int x, int y, int width, int height);

public delegate void ItemChangedHandler(object sender, ChangeEventArgs e);

public delegate void StateChangedHandler(object sender, bool state);

public delegate void CancelRequestHandler(CancelEventArgs e);
