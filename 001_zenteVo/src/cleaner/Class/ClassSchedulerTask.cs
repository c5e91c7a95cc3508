/*
 * Creates, reads and removes one Windows Task Scheduler entry, always in the root folder under the
 * name held in TaskName. Each Set method builds a new definition with a weekly, daily-repeating,
 * daily or one-time trigger. Its action runs either the given file or a fixed notification
 * executable in the application's folder. The method then registers the definition under that same
 * name, so a later Set call updates the one task instead of adding a second. GetTask and
 * DeleteTask find the entry by name, ignoring case, and GetNextScheduleTaskDate turns its next run
 * time into display text.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32.TaskScheduler;

namespace cleaner.Class
{
    public class ClassSchedulerTask
    {
        /// <summary>
        /// Every method here shares this name; changing it at run time makes later lookups and
        /// deletes miss a task registered under the old name.
        /// </summary>
        public static string TaskName = "zenteVo";
        /// <summary>
        /// daysOfWeek can combine flags, such as Monday | Thursday, and replaces the Sunday passed
        /// to the constructor. startDate fixes both the first possible run and the time of day of
        /// each run.
        /// </summary>
        public static void SetTask(string filePath, DateTime startDate, DaysOfTheWeek daysOfWeek, bool enabled)
        {
            using var taskService = new TaskService();
            var definition = taskService.NewTask();
            definition.RegistrationInfo.Author = "Soldavio Pty Ltd";
            definition.RegistrationInfo.Description = "Runs soldavio Computer Optimizer";

            //Trigger
            var trigger = new WeeklyTrigger(DaysOfTheWeek.Sunday);
            trigger.StartBoundary = startDate;
            trigger.DaysOfWeek = daysOfWeek;
            trigger.Enabled = enabled;
            definition.Triggers.Add(trigger);

            //Action
            ExecAction action = new ExecAction(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + "\\soldavioNotification.exe", null, null);
            // The given file is used only when it is non-empty and exists; a null path also falls
            // back to the default, since File.Exists returns false for null.
            if (filePath != string.Empty && File.Exists(filePath))
            {
                action = new ExecAction(filePath, null, null);
            }
            definition.Actions.Add(action);

            // Any registration failure propagates to the caller, since nothing here catches it.
            taskService.RootFolder.RegisterTaskDefinition(TaskName, definition);
        }

        /// <summary>
        /// Repeats every "intervalMinutes" minutes for one day from now, daily. intervalMinutes of 0 gives a zero
        /// interval. The enabled flag is not applied here.
        /// </summary>
        public static void SetDailyTask(string filePath, int intervalMinutes, bool enabled)
        {
            using var taskService = new TaskService();
            var definition = taskService.NewTask();
            definition.RegistrationInfo.Author = "Soldavio Pty Ltd";
            definition.RegistrationInfo.Description = "Runs soldavio Computer Optimizer";

            //Action
            ExecAction action = new ExecAction(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + "\\soldavioNotification.exe", null, null);
            if (filePath != string.Empty && File.Exists(filePath))
            {
                action = new ExecAction(filePath, null, null);
            }

            //Trigger
            var trigger = new DailyTrigger();
            // Because DateTime.Now is taken, each call re-anchors the daily repetition to the
            // moment of the call.
            trigger.StartBoundary = DateTime.Now;
            // Example: intervalMinutes 30 runs the action every 30 minutes throughout each 24-hour window.
            trigger.Repetition.Interval = TimeSpan.FromMinutes(intervalMinutes);
            trigger.Repetition.Duration = TimeSpan.FromDays(1);

            definition.Triggers.Add(trigger);

            //Action
            definition.Actions.Add(action);

            taskService.RootFolder.RegisterTaskDefinition(TaskName, definition);
        }
        /// <summary>
        /// One run per day at the time-of-day of "startTime", starting on that date. The enabled flag is
        /// not applied.
        /// </summary>
        public static void SetDailyCustomTask(string filePath, DateTime startTime, bool enabled)
        {
            using var taskService = new TaskService();
            var definition = taskService.NewTask();
            definition.RegistrationInfo.Author = "Soldavio Pty Ltd";
            definition.RegistrationInfo.Description = "Runs soldavio Computer Optimizer";

            //Action
            ExecAction action = new ExecAction(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + "\\soldavioNotification.exe", null, null);
            if (filePath != string.Empty && File.Exists(filePath))
            {
                action = new ExecAction(filePath, null, null);
            }

            //Trigger
            var trigger = new DailyTrigger();
            trigger.StartBoundary = startTime;

            definition.Triggers.Add(trigger);

            //Action
            definition.Actions.Add(action);

            taskService.RootFolder.RegisterTaskDefinition(TaskName, definition);
        }
        /// <summary>
        /// Registers a single run at startTime, with no recurrence.
        /// </summary>
        public static void SetOnTimeTask(string filePath, DateTime startTime, bool enabled)
        {
            using var taskService = new TaskService();
            var definition = taskService.NewTask();
            definition.RegistrationInfo.Author = "Soldavio Pty Ltd";
            definition.RegistrationInfo.Description = "Runs soldavio Computer Optimizer";

            //Action
            ExecAction action = new ExecAction(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + "\\soldavioNotification.exe", null, null);
            if (filePath != string.Empty && File.Exists(filePath))
            {
                action = new ExecAction(filePath, null, null);
            }

            //Trigger
            var trigger = new TimeTrigger();
            trigger.StartBoundary = startTime;

            definition.Triggers.Add(trigger);

            //Action
            definition.Actions.Add(action);

            taskService.RootFolder.RegisterTaskDefinition(TaskName, definition);
        }

        /// <summary>
        /// The case-insensitive lookup runs before the delete, so a call with no registered task
        /// does nothing.
        /// </summary>
        public static void DeleteTask()
        {
            using var taskService = new TaskService();
            var singleTask = taskService.RootFolder.GetTasks().Where(registeredTask => registeredTask.Name.ToLower() == TaskName.ToLower()).FirstOrDefault();
            if (singleTask != null)
            {
                taskService.RootFolder.DeleteTask(TaskName);
            }
        }

        /// <summary>
        /// Returns null when no task in the root folder has TaskName, compared without case.
        /// </summary>
        public static Microsoft.Win32.TaskScheduler.Task GetTask()
        {
            var taskService = new TaskService();
            var singleTask = taskService.RootFolder.GetTasks().Where(registeredTask => registeredTask.Name.ToLower() == TaskName.ToLower()).FirstOrDefault();
            return singleTask;
        }

        /// <summary>
        /// Only the first trigger is examined, and it must be enabled and of weekly, daily or
        /// one-time type. In every other case, and on any exception, the result is the text Not
        /// Set.
        /// </summary>
        public static string GetNextScheduleTaskDate()
        {
            try
            {
                var task = GetTask();

                if (task != null)
                {
                    var trigger = task.Definition.Triggers.FirstOrDefault();
                    if (trigger != null)
                    {
                        if (trigger.TriggerType == TaskTriggerType.Weekly)
                        {
                            if (trigger.Enabled == true)
                            {
                                var singletrigger = (WeeklyTrigger)trigger;
                                // The format gives a four-digit year, an abbreviated month
                                // followed by a period, a two-digit day, the full weekday name,
                                // the word at and a 24-hour time; month and weekday names follow
                                // the current culture.
                                return task.NextRunTime.ToString("yyyy MMM. dd dddd 'at ' HH:mm");
                            }
                        }
                        else if (trigger.TriggerType == TaskTriggerType.Daily)
                        {
                            if (trigger.Enabled == true)
                            {
                                var singletrigger = (DailyTrigger)trigger;
                                return task.NextRunTime.ToString("yyyy MMM. dd dddd 'at ' HH:mm");
                            }
                        }
                        else if (trigger.TriggerType == TaskTriggerType.Time)
                        {
                            if (trigger.Enabled == true)
                            {
                                var singletrigger = (TimeTrigger)trigger;
                                return task.NextRunTime.ToString("yyyy MMM. dd dddd 'at ' HH:mm");
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return "Not Set";
        }
    }
}
