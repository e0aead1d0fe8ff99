/*
 * Builds fakes of an interface with DispatchProxy. Create returns the proxy typed both as T and as
 * Fake<T>. Every call on the proxy reaches Invoke, which records the method name and arguments
 * before answering. A handler is looked up by method name alone, so overloads share one handler.
 * Its result must fit the method's return type, such as a Task.FromResult for async methods.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Connector.Tests.Libraries
{
    /// <summary>
    /// An interface whose calls are recorded; a method answers through its handler, else with
    /// its return type's default (a completed task for a Task).
    /// </summary>
    public class Fake<T> : DispatchProxy where T : class
    {
        /// <summary>
        /// Calls is a concurrent queue because calls can come from several threads at once.
        /// Handlers is a plain dictionary, so register handlers before the code under test runs.
        /// </summary>
        public readonly ConcurrentQueue<(string Name, object[] Args)> Calls = new ConcurrentQueue<(string, object[])>();
        public readonly Dictionary<string, Func<object[], object>> Handlers = new Dictionary<string, Func<object[], object>>();

        public static (T Object, Fake<T> Fake) Create()
        {
            T proxy = Create<T, Fake<T>>();
            // The proxy is itself the Fake<T> instance, so both tuple items are the same object.
            return (proxy, (Fake<T>)(object)proxy);
        }

        public Fake<T> On(string name, Func<object[], object> handler)
        {
            // A later On for the same name replaces the earlier handler, and it returns this so
            // calls can be chained.
            Handlers[name] = handler;
            return this;
        }

        public IEnumerable<object[]> CallsTo(string name) => Calls.Where(c => c.Name == name).Select(c => c.Args);

        protected override object Invoke(MethodInfo method, object[] args)
        {
            Calls.Enqueue((method.Name, args));
            // The call is recorded before the handler runs, so a call still counts when its
            // handler throws.
            if (Handlers.TryGetValue(method.Name, out var handler))
                return handler(args);
            Type type = method.ReturnType;
            if (type == typeof(void))
                return null;
            if (type == typeof(Task))
                return Task.CompletedTask;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
            {
                Type result = type.GetGenericArguments()[0];
                // Builds Task.FromResult<TResult> through reflection with default(TResult): zero
                // or an empty struct for value types, null otherwise. For example, Task<int>
                // completes with 0.
                return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(result).Invoke(null, new[] { result.IsValueType ? Activator.CreateInstance(result) : null });
            }
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }
}
