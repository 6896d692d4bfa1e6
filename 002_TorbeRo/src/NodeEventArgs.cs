/*
 * Event data that carries a Bar node and its index; the parameterless constructor uses null and -1
 * to mean none.
 */
using System;

public class NodeEventArgs : EventArgs
{
	private int _index;
	private Bar _node;

	public int Index
	{
		get { return _index; }
		set { _index = value; }
	}

	public Bar Node
	{
		get { return _node; }
	}

	public NodeEventArgs()
	{
		_node = null;
		_index = -1;
	}

	public NodeEventArgs(Bar node,int index)
	{
		 _node = node;
		 Index = index;
	}
}
