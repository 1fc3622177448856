/*
 * Keeps a building's hit points. TakeDamage and RecoverHp change _curHp, clamp it, call
 * overridable hooks and refresh the optional hp bar. The hp fields, the bar and the defend square
 * are protected and are not set here, so subclasses fill them. GetIsCloseDefendSquare answers
 * proximity questions only for a live building that has a square.
 */
using GameBase;
using GameScripts.GameFunc;
using UnityEngine;

namespace GameScripts.GameAgent
{
    public class BuildAgent : BaseAgent
    {
        protected float _curHp;
        protected float _maxHp;
        protected GameScripts.GameActor.ProgressBar _hpActor;
        protected Square _defendSquare;
        public bool IsDead => _curHp <= 0;
        public virtual int MaxHp => (int)_maxHp;
        /// <summary>
        /// Divides by the int-truncated MaxHp. For example, 50 of 200 gives 0.25.
        /// </summary>
        public float HpPercent => _curHp / MaxHp;

        /// <summary>
        /// OnDead runs on every call that leaves hp at or below zero, including calls on a building
        /// that is already dead. It runs before OnHpChange, the bar refresh and OnTakeDamage.
        /// </summary>
        public virtual void TakeDamage(float damage)
        {
            _curHp -= damage;
            if (_curHp <= 0)
            {
                _curHp = 0;
                OnDead();
            }
            OnHpChange();
            UpdateHpBar();
            OnTakeDamage(damage);
        }

        /// <summary>
        /// Clamps at MaxHp: 180 + 50 with MaxHp 200 gives 200. There is no lower clamp, so a
        /// negative recover lowers hp without calling OnDead.
        /// </summary>
        public void RecoverHp(float recover)
        {
            _curHp += recover;
            if (_curHp > MaxHp)
            {
                _curHp = MaxHp;
            }
            OnHpChange();
            UpdateHpBar();
        }

        protected virtual void OnHpChange()
        {

        }

        protected virtual void OnDead()
        {
            
        }

        protected virtual void OnTakeDamage(float damage)
        {
            
        }

        protected void UpdateHpBar()
        {
            _hpActor?.SetProgress(HpPercent);
        }

        public bool GetIsCloseDefendSquare(Vector3 position, float radius)
        {
            // Dead buildings and buildings without a square never count as close.
            if (IsDead) return false;
            if (_defendSquare == null) return false;
            return _defendSquare.IsClose(position,radius);
        }
    }
}
