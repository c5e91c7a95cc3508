/*
 * Declares an abstract base whose StartAsync returns the task from the subclass's ExecuteAsync,
 * passing the caller's cancellation token straight through.
 */
using System.Threading.Tasks;
using System.Threading;

namespace Microsoft.Extensions.Hosting
{
    public abstract class BackgroundService
    {
        protected abstract Task ExecuteAsync(CancellationToken stoppingToken);

        public virtual Task StartAsync(CancellationToken cancellationToken)
        {
            return ExecuteAsync(cancellationToken);
        }
    }
}
