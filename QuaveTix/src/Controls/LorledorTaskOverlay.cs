using System.Threading.Tasks;
using System.Windows.Controls;

namespace QuaveTix.Controls
{
    /// <summary>
    /// An overlay panel that stands for a task: TelerikRadWindowExt.ShowTaskOverlay shows it and
    /// awaits TaskCompletion, which ends true when the panel calls CompleteTask and false when it
    /// calls CancelTask. Only the first of the two counts.
    /// </summary>
    public class LorledorTaskOverlay : UserControl
    {
        private readonly TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();

        public Task<bool> TaskCompletion => taskCompletionSource.Task;

        public void CompleteTask()
        {
            taskCompletionSource.TrySetResult(true);
        }

        public void CancelTask()
        {
            taskCompletionSource.TrySetResult(false);
        }
    }
}
