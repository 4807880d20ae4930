// Stand-in for Battlehub.RTCommon.IOC (runtime-editor asset): the global type-keyed container the editor's services register in.
namespace Battlehub.RTCommon
{
    public static class IOC
    {
        private static readonly IOCContainer s_container = new IOCContainer();

        public static void Register<T>(T instance) { s_container.Register(instance); }
        public static void Unregister<T>(T instance) { s_container.Unregister(instance); }
        public static T Resolve<T>() { return s_container.Resolve<T>(); }
    }
}
