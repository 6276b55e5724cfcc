/*
 * Retries a connect action on a background task until it succeeds or the tester is disposed. After
 * each failed attempt it waits five seconds on the cancellation handle, so Dispose cuts the wait
 * short. EndpointNotFoundException and ConnectionTesterTryAgainException are retried silently. Any
 * other exception is passed to the optional handler and then retried as well. A successful call
 * cancels the token itself, which ends the task; Wait blocks until then.
 */
using System;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;

namespace ProjectBase.WCF.Client
{
    /// <summary>
    /// The connect action throws this to ask for another attempt without the failure being
    /// reported.
    /// </summary>
    public class ConnectionTesterTryAgainException : Exception
    {
        public ConnectionTesterTryAgainException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Geberates connection to service using loop.
    /// </summary>
    public class ConnectionTester : IDisposable
    {
        private readonly Task _task;
        private readonly Action _connect;
        private readonly Action<Exception> _unhandledExceptionHandler;
        private readonly CancellationTokenSource _cTokenSource;

        public ConnectionTester(Action connect)
            : this(connect, null)
        {
        }

        public ConnectionTester(Action connect, Action<Exception> unhandledException)
        {
            if (connect == null)
            {
                throw new ArgumentNullException("connect");
            }

            this._cTokenSource = new CancellationTokenSource();
            this._connect = connect;
            this._unhandledExceptionHandler = unhandledException;
            // The task starts at once; because the token is also passed to StartNew, a Dispose
            // before the task begins leaves it canceled, and Wait then throws.
            this._task = Task.Factory.StartNew(() => this.Run(this._cTokenSource.Token), this._cTokenSource.Token);
        }

        public void Dispose()
        {
            // Stops the loop after the current attempt; a connect call that is already running is
            // not interrupted.
            this._cTokenSource.Cancel();
        }

        public void Wait()
        {
            this._task.Wait();
        }

        public void Wait(CancellationToken cancellationToken)
        {
            this._task.Wait(cancellationToken);
        }

        private void Run(CancellationToken cancel)
        {
            while (!cancel.IsCancellationRequested)
            {
                try
                {
                    this._connect();
                    // Cancels its own token; a later Dispose calls Cancel again, which has no
                    // further effect.
                    this.Dispose();
                    return;
                }
                catch (EndpointNotFoundException) { }
                catch (ConnectionTesterTryAgainException) { }
                catch (Exception ex)
                {
                    if (this._unhandledExceptionHandler != null)
                    {
                        this._unhandledExceptionHandler(ex);
                    }
                }

                // Pauses 5000 ms, or less if cancellation is signalled first.
                cancel.WaitHandle.WaitOne(5000);
            }
        }
    }
}
