namespace Plugin.Ixtano
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Работа плагина: Run кладёт свои подписки в общий стек, EntryPoint освобождает их при выгрузке.
    /// </summary>
    public static class Main
    {
        public static void Run(Stack<IDisposable> subscriptions)
        {
        }

        public static void Stop()
        {
        }
    }
}
