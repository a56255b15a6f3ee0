// Stand-in for StrangeIoC (IoC framework): commands and the signal command binder.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.api
{
    public interface ICommandBinder
    {
        ICommandBinding Bind<T>();
        ICommandBinding Bind(Type signalType);
        void Unbind<T>();
        void Unbind(Type signalType);
    }

    public interface ICommandBinding
    {
        ICommandBinding To<T>();
        ICommandBinding To(Type commandType);
        ICommandBinding InSequence();
        ICommandBinding InParallel();
        ICommandBinding Once();
    }
}

namespace strange.extensions.command.impl
{
    public class Command
    {
        [Inject] public IInjectionBinder injectionBinder { get; set; }
        [Inject] public ICommandBinder commandBinder { get; set; }
        public bool retain { get; private set; }
        public bool cancelled { get; private set; }
        internal Action<Command> onDone;
        internal bool executed;
        private bool done;

        /// <summary>
        /// An Execute that is not overridden does nothing in this stub. StrangeIoC's base Execute
        /// throws and asks for an override.
        /// </summary>
        public virtual void Execute() { }
        public void Retain() => retain = true;
        public void Release() { retain = false; if (executed) Finish(); }
        public void Fail() { cancelled = true; Release(); }

        internal void Finish()
        {
            if (done) return;
            done = true;
            onDone?.Invoke(this);
        }
    }

    public class CommandBinding : ICommandBinding
    {
        internal readonly List<Type> commands = new List<Type>();
        internal bool sequence, once;
        public ICommandBinding To<T>() => To(typeof(T));
        public ICommandBinding To(Type commandType) { commands.Add(commandType); return this; }
        public ICommandBinding InSequence() { sequence = true; return this; }
        public ICommandBinding InParallel() { sequence = false; return this; }
        public ICommandBinding Once() { once = true; return this; }
    }

    // Binding a signal type makes it injectable (singleton in the context, unless bound already, e.g.
    // cross-context); each dispatch creates, injects (payload by type first) and executes the commands.
    public class SignalCommandBinder : ICommandBinder
    {
        [Inject] public IInjectionBinder injectionBinder { get; set; }
        private readonly Dictionary<Type, (CommandBinding binding, BaseSignal signal, Action<BaseSignal, object[]> handler)> map =
            new Dictionary<Type, (CommandBinding, BaseSignal, Action<BaseSignal, object[]>)>();

        public ICommandBinding Bind<T>() => Bind(typeof(T));

        public ICommandBinding Bind(Type signalType)
        {
            if (map.TryGetValue(signalType, out var e)) return e.binding;
            if (injectionBinder.GetBinding(signalType) == null) injectionBinder.Bind(signalType).ToSingleton();
            var signal = (BaseSignal)injectionBinder.GetInstance(signalType);
            var binding = new CommandBinding();
            Action<BaseSignal, object[]> handler = (s, args) => Run(signalType, binding, s, args);
            signal.BaseListener += handler;
            map[signalType] = (binding, signal, handler);
            return binding;
        }

        public void Unbind<T>() => Unbind(typeof(T));

        public void Unbind(Type signalType)
        {
            if (!map.TryGetValue(signalType, out var e)) return;
            e.signal.BaseListener -= e.handler;
            map.Remove(signalType);
        }

        private void Run(Type signalType, CommandBinding binding, BaseSignal signal, object[] args)
        {
            var extras = new Dictionary<Type, object>();
            var types = signal.GetTypes();
            for (var i = 0; i < args.Length && i < types.Length; i++)
            {
                // A payload type that a signal lists twice keeps the later argument in this stub.
                // StrangeIoC's signal command binder throws on such a value conflict.
                extras[types[i]] = args[i];
                if (args[i] != null) extras.TryAdd(args[i].GetType(), args[i]);
            }
            var commands = binding.commands.ToArray();
            if (binding.once) Unbind(signalType);
            if (binding.sequence) RunSequence(commands, 0, extras);
            else foreach (var t in commands) Execute(t, extras, null);
        }

        private void RunSequence(Type[] commands, int index, Dictionary<Type, object> extras)
        {
            if (index >= commands.Length) return;
            Execute(commands[index], extras, c => { if (!c.cancelled) RunSequence(commands, index + 1, extras); });
        }

        private void Execute(Type type, Dictionary<Type, object> extras, Action<Command> next)
        {
            var binder = (InjectionBinder)injectionBinder;
            var command = (Command)binder.Create(type, extras, null);
            command.onDone = next;
            command.Execute();
            command.executed = true;
            if (!command.retain) command.Finish();
        }
    }
}
