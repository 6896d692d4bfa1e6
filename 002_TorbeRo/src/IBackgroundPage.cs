/*
 * Declares a page contract with apply, reload and save operations and change events; its DoWork
 * and completion handlers match BackgroundWorker event signatures, so they can be attached to a
 * worker.
 */
using System;
using System.ComponentModel;

public interface IBackgroundPage
{
    bool Apply();
    void Reload();
    void Save();
    void PreInit();
    bool IsChanged { get; }
    bool IsInit { get; }
    bool IsBusy();
    CommandRequest CurrentWorker();
    void WorkerDoWork(object sender, DoWorkEventArgs e);
    void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e);
    event EventHandler StatusChanged;
    event EventHandler DataChanged;
    bool TryGetMessage(out string message);
}
