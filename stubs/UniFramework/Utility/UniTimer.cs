// Stand-in for UniFramework.Utility.UniTimer (UniFramework is not available here).
namespace UniFramework.Utility
{
    public sealed class UniTimer
    {
        /// <summary>
        /// Fires once after the delay.
        /// </summary>
        public static UniTimer CreateOnceTimer(float delay)
        {
            return new UniTimer(delay, -1, -1, 1);
        }

        /// <summary>
        /// Fires after the delay, then every interval, forever.
        /// </summary>
        public static UniTimer CreateRepeatTimer(float delay, float interval)
        {
            return new UniTimer(delay, -1, interval, -1);
        }

        /// <summary>
        /// Fires on every update after the delay until the duration has passed.
        /// </summary>
        public static UniTimer CreateDurationTimer(float delay, float duration)
        {
            return new UniTimer(delay, duration, 0, -1);
        }

        private readonly float _delay;
        private readonly float _duration;
        private readonly float _interval;
        private readonly int _maxTriggerCount;
        private float _delayTimer;
        private float _durationTimer;
        private float _intervalTimer;
        private int _triggerCount;
        private bool _isPause;

        public bool IsOver { private set; get; }

        private UniTimer(float delay, float duration, float interval, int maxTriggerCount)
        {
            _delay = delay;
            _duration = duration;
            _interval = interval;
            _maxTriggerCount = maxTriggerCount;
        }

        /// <summary>
        /// There is no Resume here, so a pause is permanent, unlike UniFramework's UniTimer.
        /// </summary>
        public void Pause()
        {
            _isPause = true;
        }

        /// <summary>
        /// Counts the given time; true when the timer fires on this update.
        /// </summary>
        public bool Update(float deltaTime)
        {
            if (IsOver || _isPause)
            {
                return false;
            }

            _delayTimer += deltaTime;
            if (_delayTimer < _delay)
            {
                return false;
            }

            if (_interval > 0)
            {
                _intervalTimer += deltaTime;
                if (_intervalTimer < _interval)
                {
                    return false;
                }
                _intervalTimer = 0;
            }

            if (_duration > 0)
            {
                _durationTimer += deltaTime;
                if (_durationTimer >= _duration)
                {
                    IsOver = true;
                }
            }

            if (_maxTriggerCount > 0)
            {
                _triggerCount++;
                if (_triggerCount >= _maxTriggerCount)
                {
                    IsOver = true;
                }
            }
            return true;
        }
    }
}
