/*
 * Shows a floating damage number on the battle UI that moves 20 units away from y = 0 and then
 * disposes itself. DamageValue and IsCrit both refresh the text, which does nothing until the
 * prefab is loaded. Inited then applies any values set earlier.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace GameScripts.GameActor
{
    /// <summary>
    /// 怪物伤害Actor
    /// </summary>
    public class MonsterDamageActor : BaseActor
    {
        private int _damageValue;
        private bool _isCrit;
        private TextMeshProUGUI _text;

        public int DamageValue
        {
            get => _damageValue;
            set
            {
                _damageValue = value;
                InnerSetText();
            }
        }

        public bool IsCrit
        {
            get => _isCrit;
            set
            {
                _isCrit = value;
                InnerSetText();
            }
        }

        protected override void Init()
        {
            PrefabPath = "MonsterDamage";
            Parent = GameBase.Locator.UIManager.BattleUIRoot;
        }

        protected override void Inited()
        {
            base.Inited();
            _text = Transform.GetComponentInChildren<TextMeshProUGUI>();
            InnerSetText();
        }

        private void InnerSetText()
        {
            if (!IsLoaded)
            {
                return;
            }

            _text.text = _damageValue.ToString();
            // Critical hits are red, others white.
            _text.color = IsCrit ? Color.red : Color.white;
            // Numbers above y = 0 float up and the rest float down; e.g. y 35 moves to 55 and y
            // -10 moves to -30 over 0.8 seconds.
            int direction = Position.y > 0 ? 1 : -1;
            ActorObject.transform.DOLocalMoveY(Position.y + direction * 20, 0.8f).OnComplete(() =>
            {
                // Disposal is tied to the tween's end, so each number removes itself.
                Dispose();
            });
        }
    }
}
