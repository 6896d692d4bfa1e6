using System;

public interface IRemoteNode : IDistributionAware2
{
    /// <summary>
    /// Root returns the top distribution that contains this node.
    /// </summary>
    Distribution2 Root { get; }
    string Name { get; set; }
    string Path { get; set; }
    event EventHandler<DistributionChangedEventArgs> NodeChanged;
}
