namespace Plugin.Ixtano
{
    /// <summary>
    /// Объекты окружения Ixtano, инициализируются вместе с логгером при запуске плагина.
    /// </summary>
    public static class PluginContext
    {
        public static void Initialize()
        {
        }
    }
}
