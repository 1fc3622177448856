/*
 * Runs a short countdown at the start of a battle and plays DOTween animations when the stage
 * reports a boss warning or a boss skill. Inited takes the view from the loaded prefab, resets the
 * counter and starts a repeating timer that drives UpdateCountDown until the countdown removes
 * that timer. Boss events come in through the listeners added in AddListeners and go to the two
 * animation methods. Their sequences are kept in fields so OnUnload can kill them along with the
 * timer.
 */
using DG.Tweening;
using static GameScripts.EventDefines.GameEventDefine;
using System.Collections.Generic;
using UI;
using UniFramework.Event;
using UniFramework.Utility;
using UnityEngine;

namespace GameScripts.UI.UIMain
{
    public class UIBattleCountDownPanelController : UIWidgetController
    {
        private UIBattleCountDownPanelView _view;
        private UniTimer _timer;
        private Sequence _bossWarningSequence;
        private Sequence _bossSkillSequence;
        /// <summary>
        /// Counter shown on each timer tick. It runs 3, 2, 1, 0, -1: 0 shows the start message and
        /// -1 ends the countdown.
        /// </summary>
        private int _countDown = 3;
        public UIBattleCountDownPanelController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            _prefabPath = "UIBattleCountDownPanel";
        }


        protected override void Inited()
        {
            base.Inited();
            _view = _viewObj.GetComponent<UIBattleCountDownPanelView>();
            _countDown = 3;
            // The handle is kept so UpdateCountDown and OnUnload can remove the timer; each tick
            // calls UpdateCountDown once.
            _timer = GameBase.Locator.TimerManager.CreateRepeatTimer(0f, 1f, UpdateCountDown);
            _view.WarningImage.gameObject.SetActive(false);
            _view.BossSkillText.text = "";
        }
        
        /// <summary>
        /// Traced from 3, the ticks show "3", "2" and "1", then the start message at 0, then a
        /// blank at -1, where the timer is removed.
        /// </summary>
        private void UpdateCountDown()
        {
            if (_countDown == -1)
            {
                _view.SetCountDownText(" ");
                if (_timer != null)
                {
                    GameBase.Locator.TimerManager.RemoveTimer(_timer);
                    // Moving past -1 stops this branch from matching again if another tick
                    // arrives.
                    _countDown--;
                    return;
                }
            }
            if (_countDown == 0)
            {
                _view.SetCountDownText($"<size=35>战斗开始</size>");
                _countDown--;
            }
            else
            {
                _view.SetCountDownText($"{_countDown}");
                _countDown--;
            }
        }
        
        private void ShowBossWarning()
        {
            _view.WarningImage.gameObject.SetActive(true);
            // Alpha starts at zero so the first fade brings the image in. The four 0.5 s fades
            // flash it twice over 2 s and leave it transparent.
            _view.WarningImage.color = new Color(1, 1, 1, 0);
            Sequence sequence = DOTween.Sequence();
            sequence.Append(_view.WarningImage.DOFade(1, 0.5f));
            sequence.Append(_view.WarningImage.DOFade(0, 0.5f));
            sequence.Append(_view.WarningImage.DOFade(1, 0.5f));
            sequence.Append(_view.WarningImage.DOFade(0, 0.5f));
            _bossWarningSequence = sequence;
        }

        private void ShowBossSkillName(string skillName)
        {
            _view.BossSkillText.text = skillName;
            _view.BossSkillText.transform.localScale = Vector3.one;
            Sequence sequence = DOTween.Sequence();
            // Grows to 1.2 over 0.6 s, then shrinks to zero over 1.6 s, so the name disappears
            // about 2.2 s after it is shown. The scale reset above restarts each name from full
            // size.
            sequence.Append(_view.BossSkillText.transform.DOScale(Vector3.one * 1.2f, 0.6f));
            sequence.Append(_view.BossSkillText.transform.DOScale(Vector3.zero, 1.6f));
            _bossSkillSequence = sequence;
            
        }

        protected override void OnUnload()
        {
            base.OnUnload();
            if(_timer != null)
            {
                GameBase.Locator.TimerManager.RemoveTimer(_timer);
            }
            if (_bossWarningSequence != null)
            {
                _bossWarningSequence.Kill();
            }
            if(_bossSkillSequence != null)
            {
                _bossSkillSequence.Kill();
            }
        }


        protected override void AddListeners()
        {
            _eventGroup.AddListener<StageBossWarningEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<StageBossSkillEvent>(OnHandleEventMessage);
        }


        private void OnHandleEventMessage(IEventMessage message)
        {
            if (message is StageBossWarningEvent)
            {
                ShowBossWarning();
            }
            else if (message is StageBossSkillEvent bossSkillEvent)
            {
                ShowBossSkillName(bossSkillEvent.SkillName);
            }
        }
    }
}
