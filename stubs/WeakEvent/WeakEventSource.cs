// Stand-in for the WeakEvent package (WeakEventSource<TEventArgs>), which the NuGet registry here
// does not serve. It keeps only what EventDataEventHub and WebhookEventHub call: Subscribe,
// Unsubscribe and Raise. Handlers are held weakly: a subscriber that is collected stops receiving.
using System.Reflection;

namespace WeakEvent;

public class WeakEventSource<TEventArgs>
{
    private readonly List<(WeakReference? Target, MethodInfo Method)> handlers = new();

    public void Subscribe(EventHandler<TEventArgs> handler)
    {
        lock (handlers)
        {
            handlers.Add((handler.Target is null ? null : new WeakReference(handler.Target), handler.Method));
        }
    }

    public void Unsubscribe(EventHandler<TEventArgs> handler)
    {
        lock (handlers)
        {
            int index = handlers.FindIndex(h => h.Method == handler.Method && h.Target?.Target == handler.Target);
            if (index >= 0)
            {
                handlers.RemoveAt(index);
            }
        }
    }

    public void Raise(object? sender, TEventArgs args)
    {
        List<EventHandler<TEventArgs>> alive = new();
        lock (handlers)
        {
            handlers.RemoveAll(h => h.Target is not null && !h.Target.IsAlive);
            foreach (var (target, method) in handlers)
            {
                object? instance = target?.Target;
                if (target is null || instance is not null)
                {
                    alive.Add((EventHandler<TEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<TEventArgs>), instance, method));
                }
            }
        }

        foreach (var handler in alive)
        {
            handler(sender, args);
        }
    }
}
