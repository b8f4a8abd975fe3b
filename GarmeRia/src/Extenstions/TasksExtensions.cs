using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GarmeRia.Extenstions
{
  public static class TasksExtensions
  {
    /// <summary>
    /// Blocks until a task finishes whose result passes resultDelegate and returns it, or returns
    /// null when none does. Faulted and cancelled tasks are skipped.
    /// </summary>
    public static Task<T> WaitAnyWithResult<T>(this ICollection<Task<T>> tasks, System.Func<T, bool> resultDelegate)
    {
      var currentTasks = tasks.ToArray();

      while (currentTasks.Length != 0)
      {
        var completedTaskIndex = Task.WaitAny(currentTasks);

        var completedTask = currentTasks[completedTaskIndex];
        if (completedTask.Status == TaskStatus.RanToCompletion)
        {
          if (resultDelegate.Invoke(completedTask.Result))
            return completedTask;
        }

        if (currentTasks.Length == 1)
          return null;

        // Drops the finished task and waits on the rest, e.g. 3 tasks become 2.
        var list = new List<Task<T>>(currentTasks.Length - 1);
        list.AddRange(currentTasks.Where((item, index) => index != completedTaskIndex));

        currentTasks = list.ToArray();
      }

      return null;
    }
  }
}
