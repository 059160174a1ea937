using AutoMapper;

namespace CydeTec.Model.Tests
{
    /// <summary>
    /// Initialises AutoMapper once with the Model's profile, as the library's caller does.
    /// </summary>
    internal static class ModelMapping
    {
        private static readonly object Lock = new object();
        private static bool _initialised;

        public static void EnsureInitialised()
        {
            lock (Lock)
            {
                if (!_initialised)
                {
                    Mapper.Initialize(cfg => cfg.AddProfile<AutoMapperModelProfile>());
                    _initialised = true;
                }
            }
        }
    }
}
