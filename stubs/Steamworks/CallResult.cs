// Stand-in for Steamworks.NET's CallResult<T>: it waits on the handle of an API call, and
// SteamAPI.RunCallbacks hands it the call's result with the I/O failure flag.
using System.Collections.Generic;

namespace Steamworks
{
    internal interface ICallResult
    {
        SteamAPICall_t Call { get; }
        void Dispatch(object result, bool ioFailure);
    }

    internal static class CallResults
    {
        public static readonly List<ICallResult> Waiting = new List<ICallResult>();
    }

    public sealed class CallResult<T> : ICallResult
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        private APIDispatchDelegate _func;

        public SteamAPICall_t Call { get; private set; }

        public static CallResult<T> Create(APIDispatchDelegate func = null)
        {
            return new CallResult<T> { _func = func };
        }

        /// <summary>
        /// Waits on the call (and no longer on an earlier one).
        /// </summary>
        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
        {
            if (func != null)
            {
                _func = func;
            }
            Call = hAPICall;
            if (!CallResults.Waiting.Contains(this))
            {
                CallResults.Waiting.Add(this);
            }
        }

        void ICallResult.Dispatch(object result, bool ioFailure)
        {
            CallResults.Waiting.Remove(this);
            if (_func != null)
            {
                _func((T)result, ioFailure);
            }
        }
    }
}
