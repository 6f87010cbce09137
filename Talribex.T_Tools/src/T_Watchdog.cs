using System;
using System.Timers;

namespace Talribex.T_Tools
{
    /// <summary>
    /// Class that emulates watchdog timer functionality
    /// </summary>
    public class T_WatchDog : IDisposable
    {

        /// <summary>
        /// Event generated every time the watchdog fires (after a timeout) if it's started
        /// </summary>
        public event EventHandler WatchDogEvent;

        /// <summary>
        /// Return true if the watchdog is active
        /// </summary>
        public bool IsActive { get { return _active; } }


        /// <summary>
        /// Internal System Timer
        /// </summary>
        System.Timers.Timer timer;

        /// <summary>
        /// Active state of the watchdog
        /// </summary>
        bool _active;


        /// <summary>
        /// Construct an instance of the watchdog timer with a specific timeout
        /// </summary>
        /// <param name="timeout">Timer interval</param>
        public T_WatchDog(double timeout)
        {
            // Timeout is in milliseconds and must be positive.
            timer = new Timer() { Interval = timeout };
            // AutoReset keeps its default of true, so without refreshes the event repeats every
            // interval.
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            _active = false;
        }


        /// <summary>
        /// Internal event for triggering the actual watchdog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed runs on a thread-pool thread and may still arrive just after Stop, so the
            // active flag is checked again here.
            if (WatchDogEvent != null && _active)
            {
                // Handlers receive null event args.
                WatchDogEvent(this, null);
            }
        }


        /// <summary>
        /// Refresh the watchdog timeout
        /// </summary>
        public void Refresh()
        {
            if (_active)
            {
                // Restarting resets the full countdown; a 500 ms watchdog refreshed at 400 ms next
                // fires at 900 ms.
                timer.Stop();
                timer.Start();
            }
        }


        /// <summary>
        /// Start the watchdog if it is not already started
        /// </summary>
        public void Start()
        {
            if (!_active)
            {
                _active = true;
                timer.Start();
            }
        }


        /// <summary>
        /// Stop the watchdog (<see cref="Refresh"/> will have no effect)
        /// </summary>
        public void Stop()
        {
            if (_active)
            {
                // The flag is cleared before stopping, so a callback already running stays silent.
                _active = false;
                timer.Stop();
            }
        }



        /// <summary>
        /// Dispose Watchdog object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Actual disposing function
        /// </summary>
        /// <param name="disposing">Calling type</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }
    }

}
