/*
 * Drives UniTimer instances from a per-frame Update and runs each timer's action when it fires.
 * New timers are staged and merged at the start of the next Update, and removals are collected and
 * applied at its end. This lets actions create or remove timers without changing the dictionary
 * being enumerated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniFramework.Utility;

namespace GameBase
{
    public class TimerManager
    {
        private Dictionary<UniTimer, Action> _timerActionDic = new Dictionary<UniTimer, Action>();
        /// <summary>
        /// Timers created since the last Update; because it is written by indexer, creating with
        /// the same timer again replaces its action.
        /// </summary>
        private Dictionary<UniTimer, Action> _toAddTimerActionDic = new Dictionary<UniTimer, Action>();
        private List<UniTimer> _toRemoveList = new List<UniTimer>();

        public void Update(float deltaTime)
        {
            foreach (var pair in _toAddTimerActionDic)
            {
                _timerActionDic.Add(pair.Key, pair.Value);
            }
            _toAddTimerActionDic.Clear();

            foreach (var dicPair in _timerActionDic)
            {
                var timer = dicPair.Key;
                // A firing timer runs its action; timers reporting IsOver are queued and removed
                // after the loop.
                if (timer.Update(deltaTime))
                {
                    dicPair.Value();
                    if (timer.IsOver)
                    {
                        _toRemoveList.Add(timer);
                    }
                }
            }

            foreach (var timer in _toRemoveList)
            {
                _timerActionDic.Remove(timer);
            }
            _toRemoveList.Clear();
        }

        /// <summary>
        /// The returned timer is what RemoveTimer takes; it starts ticking on the next Update, not
        /// immediately.
        /// </summary>
        public UniTimer CreateDurationTimer(float delay, float duration, Action action)
        {
            var timer = UniTimer.CreateDurationTimer(delay, duration);
            _toAddTimerActionDic[timer] = action;
            
            return timer;
        }

        public UniTimer CreateOnceTimer(float delay, Action action)
        {
            var timer = UniTimer.CreateOnceTimer(delay);
            _toAddTimerActionDic[timer] = action;
            
            return timer;
        }

        public UniTimer CreateRepeatTimer(float delay, float interval, Action action)
        {
            var timer = UniTimer.CreateRepeatTimer(delay, interval);
            _toAddTimerActionDic[timer] = action;
            
            return timer;
        }

        /// <summary>
        /// Pauses the timer and queues it; the entry leaves the dictionary at the end of the next
        /// Update.
        /// </summary>
        public void RemoveTimer(UniTimer timer)
        {
            timer.Pause();
            _toRemoveList.Add(timer);
        }
    }
}
