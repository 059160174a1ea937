/*
 * Runs callers' work on a dedicated thread that impersonates the given account, passing each call
 * across and waiting for its result. Two AutoResetEvents form the handshake: the caller sets _work
 * and signals _event, then the worker runs it, stores the value or exception in _result and
 * signals _backevent. Without both a username and a password no thread is made, and work runs
 * inline. Dispose must be called to stop the worker thread.
 */
using System;
using System.Threading;
using CydeTec.Core;

namespace CydeTec.ConnectorsFramework
{
    public class SyncedAnotherThreadProcessor : IProxyProcessor
    {
        /// <summary>
        /// Null when no credentials are given; only the secured path uses it.
        /// </summary>
        private readonly Thread _thread;
        /// <summary>
        /// Signals the worker that new work is ready or that it should close.
        /// </summary>
        private readonly AutoResetEvent _event = new AutoResetEvent(false);
        /// <summary>
        /// Signals the caller that _result holds the outcome.
        /// </summary>
        private readonly AutoResetEvent _backevent = new AutoResetEvent(false);
        /// <summary>
        /// Holds either the return value or the caught exception, shared between the two threads.
        /// </summary>
        private object _result;
        private Func<object> _work;
        private bool _isClosed;
        private readonly bool _isSecured;
        private bool _impersonated;
        private bool _ready;

        public SyncedAnotherThreadProcessor(string username, string password)
        {
            _isClosed = false;
            // Both values must be non-empty; a missing password silently gives an unsecured,
            // inline processor.
            _isSecured = !string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password);

            if (!_isSecured) return;
            _thread = new Thread(() => StartThread(username, password));
            _thread.Start();

            // Polls every 100 ms until the worker is waiting for work, or until it has ended
            // because impersonation failed.
            while (!_ready && _thread.ThreadState != ThreadState.Aborted && _thread.ThreadState != ThreadState.Stopped)
            {
                Thread.Sleep(100);
            }
        }

        private void StartThread(string username, string password)
        {
            using (var account = new UserAccount(username, password))
            {
                try
                {
                    // _impersonated is set only after Impersonate returns, so a throwing
                    // Impersonate leaves it false.
                    account.Impersonate();
                    _impersonated = true;
                    while (true)
                    {
                        _ready = true;
                        _event.WaitOne();
                        if (_isClosed)
                            break;
                        try
                        {
                            _result = _work();
                        }
                        catch (Exception ex)
                        {
                            // Exceptions are captured instead of thrown so the caller's thread can
                            // rethrow them.
                            _result = ex;
                        }
                        _backevent.Set();
                    }
                }
                catch
                {
                    // Catches any failure, including Impersonate itself; every later Process call
                    // then throws through CheckImpersonation.
                    _impersonated = false;
                }
                finally
                {
                    // Reverts impersonation however the loop ends, before the account is disposed.
                    account.UndoImpersonate();
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The finalizer path does nothing, so only an explicit Dispose or Close stops the
            // worker thread.
            if (!disposing || !_isSecured) return;

            // The flag is set before signaling so the woken worker sees it and exits. Join must
            // finish before the events are closed, or the worker could touch closed handles.
            _isClosed = true;
            _event.Set();
            _thread.Join();
            _event.Close();
            _backevent.Close();
        }

        #endregion
        #region IProxyProcessor Members

        public void Impersonate(IConnectorCredential credential)
        {
            //Do nothing
        }

        /// <summary>
        /// One call at a time: _work and _result are shared fields, and the handshake assumes a
        /// single waiting caller.
        /// </summary>
        public T Process<T>(Func<object> processFunc, string path)
        {
            CheckImpersonation();
            try
            {
                if (!_isSecured)
                    return (T)processFunc();

                _work = processFunc;
                _event.Set();
                _backevent.WaitOne();
                // Rethrows an exception the worker caught, so failures surface on the caller's
                // thread.
                CheckException();
                return (T)_result;
            }
            finally
            {
                // Clears the shared result so the next call cannot read a stale value.
                _result = null;
            }
        }

        private void CheckImpersonation()
        {
            // Throws only on the secured path; unsecured processors never impersonate.
            if (_isSecured && !_impersonated) throw new ApplicationException("Request wasn't impersonated.");
        }

        private void CheckException()
        {
            var exc = _result as Exception;
            if (exc != null)
                throw exc;
        }

        public void Process(Action processAction, string path)
        {
            CheckImpersonation();

            if (_isSecured)
            {
                // Wraps the action to return null so it can use the same worker path as
                // Process<T>.
                _work = () =>
                {
                    processAction();
                    return null;
                };
                _event.Set();
                _backevent.WaitOne();
                CheckException();
            }
            else
            {
                processAction();
            }
        }

        public bool CredentialsMatch(IConnectorCredential credential)
        {
            return false;
        }

        #endregion

        ~SyncedAnotherThreadProcessor()
        {
            Dispose(false);
        }

        /// <summary>
        /// Same as Dispose.
        /// </summary>
        public void Close()
        {
            Dispose();
        }
    }
}
