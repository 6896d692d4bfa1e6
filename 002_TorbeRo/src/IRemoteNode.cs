/*
 * Contract for a node with a name and path, whose change handlers are attached and detached
 * through explicit methods rather than an event.
 */
using System;

public interface IRemoteNode : IDistributionAware2
{
    Distribution2 Root();
    string Name();
    void SetName(string name);
    string Path();
    void SetPath(string path);
    void AddNodeChanged(EventHandler<DistributionChangedEventArgs> handler);
    void RemoveNodeChanged(EventHandler<DistributionChangedEventArgs> handler);
}
