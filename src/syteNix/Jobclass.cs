using System;

namespace syteNix
{
    /// <summary>
    /// Ein Auftrag für den JobThread eines Ports: Job läuft im Worker-Thread (DoJob), visJob danach
    /// im UI-Thread (DoVisJob), beide mit Sender und Args des Auftrags. Aufträge mit gleichem Namen
    /// gelten als gleich, damit eine Liste einen Auftrag über seinen Namen entfernen kann.
    /// </summary>
    public class Jobclass : IDisposable
    {
        public event EventHandler<EventArgs> Job;
        public event EventHandler<EventArgs> visJob;

        public Jobclass() { }

        public Jobclass(object sender, EventArgs args)
        {
            Sender = sender;
            Args = args;
        }

        public string Name { get; set; }
        public object Sender { get; set; }
        public EventArgs Args { get; set; }

        public void DoJob()
        {
            Job?.Invoke(Sender, Args);
        }

        public void DoVisJob()
        {
            visJob?.Invoke(Sender, Args);
        }

        public override bool Equals(object obj)
        {
            Jobclass other = obj as Jobclass;
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return Name != null && Name == other.Name;
        }

        public override int GetHashCode()
        {
            return Name != null ? Name.GetHashCode() : base.GetHashCode();
        }

        public void Dispose()
        {
            Job = null;
            visJob = null;
        }
    }

    /// <summary>
    /// Update: der Auftrag kommt nach DoJob in COMclass.Updated, damit sein visJob im UI-Thread läuft.
    /// </summary>
    public class JobEventArgs : EventArgs
    {
        public JobEventArgs(bool update)
        {
            Update = update;
        }

        public bool Update { get; set; }
    }
}
