/*
 * Runs once-per-second checks from a frame-driven Update: energy recovery and changes in the
 * triple-speed state. Init reads the recovery interval from global config, credits the energy
 * earned since the stored timestamp, and records the current triple-speed state. Recovery time is
 * kept as a Unix-timestamp anchor saved through DataManager. The anchor only ever moves forward by
 * whole intervals, so partial progress toward the next point carries over. ConfigManager and
 * DataManager must be ready before Init.
 */
using System;
using GameScripts;
using GameScripts.Enum;
using GameScripts.EventDefines;
using GameScripts.GameFunc;

namespace GameBase
{
    public class TickManager
    {
        private DateTime _nextTickTime;

        /// <summary>
        /// Timestamp at the end of the last whole recovery interval that was credited.
        /// </summary>
        private long _energyRecoverTime;
        private int _energyRecoverInterval;

        private bool _isTripleSpeed;
        
        public void Init()
        {
            _nextTickTime = DateTime.Now.AddSeconds(1);
            InitEnergyRecover();
            InitIsTripleSpeed();
        }

        private void InitIsTripleSpeed()
        {
            _isTripleSpeed = Locator.DataManager.GetIsTripleSpeedValid();
        }

        private void InitEnergyRecover()
        {
            var globalConfig = Locator.ConfigManager.GetGlobalConfig();
            _energyRecoverInterval = globalConfig.EnergyRecoveryTime;
            
            var nowTime = GameUtils.GetUnixTimestamp();
            _energyRecoverTime = Locator.DataManager.GetTimestampValue((int)TIMESTAMP_TYPE.EnergyRecover);

            // Zero means no anchor was stored yet, so counting starts from now and no energy is
            // granted.
            if (_energyRecoverTime == 0)
            {
                _energyRecoverTime = nowTime;
                Locator.DataManager.SetTimestampOperation((int)TIMESTAMP_TYPE.EnergyRecover,nowTime);
            }
            else
            {
                // The elapsed seconds are divided by the interval in whole steps. For example,
                // with an interval of 300, an anchor of 1000 and now at 1750: 2 points are
                // recovered, the anchor moves to 1600, and 150 s carry over. A result of 0 still
                // calls RecoverEnergyOperation.
                var tickValue = (int)(nowTime - _energyRecoverTime) / _energyRecoverInterval;
                _energyRecoverTime += tickValue * _energyRecoverInterval;
                Locator.DataManager.SetTimestampOperation((int)TIMESTAMP_TYPE.EnergyRecover,_energyRecoverTime);
                Locator.DataManager.RecoverEnergyOperation(tickValue);
            }
        }

        public void Update()
        {
            if (DateTime.Now >= _nextTickTime)
            {
                Tick();
                // The next tick is scheduled from now, not from the previous tick time, so a late
                // frame delays later ticks instead of adding extra ones.
                _nextTickTime = DateTime.Now.AddSeconds(1);
            }
        }

        private void Tick()
        {
            CheckEnergyRecover();
            CheckTripleSpeed();
        }

        private void CheckEnergyRecover()
        {
            var nowTime = GameUtils.GetUnixTimestamp();
            // The strict comparison means that exactly one elapsed interval is not yet enough.
            // With an interval of 300 and an anchor of 1000, nothing happens at 1300; at 1301, 1
            // point is recovered and the anchor moves to 1300.
            if (nowTime > _energyRecoverTime + _energyRecoverInterval)
            {
                var tickValue = (int)(nowTime - _energyRecoverTime) / _energyRecoverInterval;
                _energyRecoverTime += tickValue * _energyRecoverInterval;
                Locator.DataManager.SetTimestampOperation((int)TIMESTAMP_TYPE.EnergyRecover, _energyRecoverTime);
                Locator.DataManager.RecoverEnergyOperation(tickValue);
            }
        }

        private void CheckTripleSpeed()
        {
            var value = Locator.DataManager.GetIsTripleSpeedValid();
            // Acts only when the state changes. It sends the start or end event and reapplies the
            // battle time scale, so an active speed-up switches between 2x and 3x.
            if (_isTripleSpeed != value)
            {
                if (value)
                {
                    GameEventDefine.StartTripleSpeedEvent.SendEventMessage();
                }
                else
                {
                    GameEventDefine.EndTripleSpeedEvent.SendEventMessage();
                }

                _isTripleSpeed = value;
                
                Locator.PlayerConfigManager.UpdateBattleTimeScale();
            }
        }
    }
}
