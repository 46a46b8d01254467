namespace FenveLia.Common.Filtering.Interfaces
{
    /// <summary>
    /// Matches items by the value that they hold for By.
    /// </summary>
    public interface IFilterBy<T, TBy, TValue>
    {
        TBy By { get; }

        TValue Value { get; set; }

        bool IsMatch(T item);
    }
}

namespace FenveLia.Common.Excecutors.Interfaces
{
    public interface IExecutor<T>
    {
        void Execute(T task);
    }
}

namespace FenveLia.Common.Excecutors
{
    using System;
    using FenveLia.Common.Excecutors.Interfaces;

    /// <summary>
    /// Runs the action at once, on the caller's thread.
    /// </summary>
    public class ActionExecutor : IExecutor<Action>
    {
        public void Execute(Action task) => task();
    }
}

namespace FenveLia.Common.ValueProviders.Interfaces
{
    public interface IValueProvider<TIn, TOut>
    {
        TOut Provide(TIn input);
    }
}

namespace FenveLia.Common
{
    /// <summary>
    /// Has no members; creating an instance only loads this library.
    /// </summary>
    public class Preload
    {
    }
}
