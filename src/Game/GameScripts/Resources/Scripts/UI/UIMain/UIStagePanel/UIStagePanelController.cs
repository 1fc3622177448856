/*
 * Drives the stage selection panel, which starts on the highest unlocked stage and lets the arrow
 * buttons step through stages 1 to that maximum. Each change of index goes through
 * UpdateStageIndex, which writes the index into GameBase.Context, then refreshes the name, the
 * three reward slots, the sweep button and both arrow red dots. The star row slides aside and
 * changes its sprites only when the slide completes, and _indexLock makes the start and sweep
 * buttons ignore clicks until then. Unlock, reward-pick and stage-end events come back through
 * OnHandleEventMessage to refresh the panel.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace UI
{
    public class UIStagePanelController : UIWidgetController
    {
        private UIStagePanelView _view;
        /// <summary>
        /// 1-based number of the stage on show; the arrow handlers keep it between 1 and
        /// GetMaxStageIndex, and an unlock event resets it to that maximum.
        /// </summary>
        private int _curStageIndex;
        /// <summary>
        /// True while a star slide is running; the start and sweep handlers check it, the arrow
        /// handlers do not.
        /// </summary>
        private bool _indexLock;

        public UIStagePanelController(List<object> arguments) : base(arguments)
        {
        }

        protected override void Init()
        {
            base.Init();
            // Opening on the maximum index puts the furthest unlocked stage on screen first.
            _curStageIndex = GameBase.Locator.DataManager.GetMaxStageIndex();
            _prefabPath = "UIStageInfoPanel";
        }

        protected override void Inited()
        {
            base.Inited();
            
            _view = _viewObj.GetComponent<UIStagePanelView>();
            // InitView runs before any button is bound or any view setter is called.
            _view.InitView();
            _view.LeftButton.SetClick(OnLeftClickCallBack);
            _view.RightButton.SetClick(OnRightClickCallBack);
            _view.StartButton.SetClick(OnEnterDeployClickCallBack);
            _view.SweepButton.SetClick(OnSweepClickCallBack);
            // Texts and rewards are filled first, reward buttons are bound once here, and the
            // stars are set directly with no slide.
            UpdateStageIndex();
            SetRewardBtnClick();
            UpdateStarImg();
        }
        
        private void OnLeftClickCallBack()
        {
            // Stage numbers start at 1, so a left click on stage 1 does nothing.
            if (_curStageIndex <= 1) return;
            _curStageIndex--;
            // The slide starts before the refresh: name and rewards change at once, star sprites
            // only when the 0.2 s slide ends.
            PlayStarChangeAnimationLeft();
            UpdateStageIndex();
        }
        
        private void OnRightClickCallBack()
        {
            if (_curStageIndex >= GameBase.Locator.DataManager.GetMaxStageIndex()) return;
            _curStageIndex++;
            PlayStarChangeAnimationRight();
            UpdateStageIndex();
        }
        
        private void UpdateStageIndex()
        {
            // Stored as a string; other code can read the selected stage from the shared context
            // under this key.
            GameBase.Context.Set("CUR_STAGE_INDEX", _curStageIndex.ToString());
            var stageConfig = GameBase.Locator.ConfigManager.GetStage(_curStageIndex);
            _view.SetStageName(stageConfig.Name);
            
            var stageSaveData = GameBase.Locator.DataManager.GetStageSaveData(_curStageIndex);
            // Save data keeps reward states as ints, cast here to TASK_STATE; slot 0 maps to
            // RewardState1, matching the reward number index+1 bound in SetRewardBtnClick.
            _view.RewardList[0].SetState((GameScripts.Enum.TASK_STATE)stageSaveData.RewardState1);
            _view.RewardList[1].SetState((GameScripts.Enum.TASK_STATE)stageSaveData.RewardState2);
            _view.RewardList[2].SetState((GameScripts.Enum.TASK_STATE)stageSaveData.RewardState3);
            
            UpdateSweepBtn();
            UpdateRedDot();
        }

        /// <summary>
        /// Walks stages 1 to current-1 and returns true at the first one whose reward states
        /// include Finished; on stage 1 the loop is empty and the result is false.
        /// </summary>
        private bool IsLeftRedDot()
        {
            var stageIndex = _curStageIndex - 1;
            for (int i = 1; i <= stageIndex; i++)
            {
                var stageSaveData = GameBase.Locator.DataManager.GetStageSaveData(i);
                if (stageSaveData.RewardState1 == (int)GameScripts.Enum.TASK_STATE.Finished || stageSaveData.RewardState2 == (int)GameScripts.Enum.TASK_STATE.Finished || stageSaveData.RewardState3 == (int)GameScripts.Enum.TASK_STATE.Finished)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks stages current+1 to the maximum; on the maximum stage the range is empty and the
        /// dot stays off.
        /// </summary>
        private bool IsRightRedDot()
        {
            var stageIndex = _curStageIndex + 1;
            var maxStageIndex = GameBase.Locator.DataManager.GetMaxStageIndex();
            for (int i = stageIndex; i <= maxStageIndex; i++)
            {
                var stageSaveData = GameBase.Locator.DataManager.GetStageSaveData(i);
                if (stageSaveData.RewardState1 == (int)GameScripts.Enum.TASK_STATE.Finished || stageSaveData.RewardState2 == (int)GameScripts.Enum.TASK_STATE.Finished || stageSaveData.RewardState3 == (int)GameScripts.Enum.TASK_STATE.Finished)
                {
                    return true;
                }
            }
            return false;
        }

        private void UpdateRedDot()
        {
            // Both dots are recomputed from save data on every index change, each scan reading up
            // to every stage on its side.
            _view.LeftRedDot.SetActive(IsLeftRedDot());
            _view.RightRedDot.SetActive(IsRightRedDot());

        }

        private void PlayStarChangeAnimationLeft()
        {
            _indexLock = true;
            // A left click slides the row 350 units right over 0.2 s; the callback snaps it back
            // to zero, shows the new stage's stars and releases the lock.
            _view.StarRoot.DOAnchorPosX(350, 0.2f).OnComplete(() =>
            {
                _view.StarRoot.anchoredPosition = Vector2.zero;
                UpdateStarImg();
                _indexLock = false;
            });
        }
        
        private void PlayStarChangeAnimationRight()
        {
            _indexLock = true;
            // Mirror of the left slide: a right click moves the row 350 units left.
            _view.StarRoot.DOAnchorPosX(-350, 0.2f).OnComplete(() =>
            {
                _view.StarRoot.anchoredPosition = Vector2.zero;
                UpdateStarImg();
                _indexLock = false;
            });
        }
        
        private void UpdateSweepBtn()
        {
            var stageSaveData = GameBase.Locator.DataManager.GetStageSaveData(_curStageIndex);
            // The comparison is on the integer STAGE_STATE values, so any state numbered at or
            // above ThreeStar counts.
            var haveBeenRewarded = stageSaveData.State >= (int)GameScripts.Enum.STAGE_STATE.ThreeStar;
            // Shown only when both the sweep function is open and the stage has reached that
            // state.
            _view.SweepButton.gameObject.SetActive(GameScripts.GameFunc.CommonFunc.GetIsFuncOpen((int)GameScripts.Enum.FUNCTION.Sweep) && haveBeenRewarded);
        }

        /// <summary>
        /// Fills three slots with previous, current and next stage. Example: on stage 1 of 5 the
        /// slots read stages 1, 1, 2; on the last stage, GetStage for the next index returns null
        /// and the slots read last-1, last, last.
        /// </summary>
        private void UpdateStarImg()
        {
            int lastIndex = _curStageIndex - 1;
            if (lastIndex < 1) lastIndex = 1;
           
            int nextIndex = _curStageIndex + 1;
            var stageConfig = GameBase.Locator.ConfigManager.GetStage(nextIndex);
            if (stageConfig == null) nextIndex = _curStageIndex;

            SetStarImg(0,lastIndex);
            SetStarImg(1,_curStageIndex);
            SetStarImg(2,nextIndex);
        }
        
        private void SetStarImg(int index,int stageIndex)
        {
            // Ten stages share one sprite tier: stage 1 and 10 give 1, stage 11 gives 2, stage 75
            // gives 8 and is clamped to 6, so the name is "star_06".
            var levelInt = (stageIndex - 1) / 10 + 1;
            levelInt = Mathf.Clamp(levelInt, 1, 6);
            _view.StarImgList[index].SpriteName = "star_0" + levelInt;
        }
        
        private void OnEnterDeployClickCallBack()
        {
            if(_indexLock) return;
            // This panel only raises the event; the main layer handles the switch into deployment.
            GameScripts.EventDefines.GameEventDefine.DeployEnterEvent.SendEventMessage();
        }
        
        private void OnSweepClickCallBack()
        {
            if(_indexLock) return;
            // Nothing happens when the energy check fails; on success the sweep uses the config
            // Id, not the stage index.
            if (GameScripts.GameFunc.StageFunc.CheckStageEnergy())
            {
                var stageConfig = GameBase.Locator.ConfigManager.GetStage(_curStageIndex);
                GameBase.Locator.DataManager.SweepStageOperation(stageConfig.Id);
            }
        }

        private void SetRewardBtnClick()
        {
            for (int i = 0; i < 3; i++)
            {
                // Copying the loop variable gives each lambda its own slot number; _curStageIndex
                // is read at click time, so a button acts on whichever stage is shown then.
                int index = i;
                _view.RewardList[i].Btn.SetClick(()=>GameBase.Locator.DataManager.PickStageRewardOperation(_curStageIndex,index+1));
            }
        }

        protected override void AddListeners()
        {
            _eventGroup.AddListener<GameScripts.EventDefines.GameEventDefine.StageUnlockEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameScripts.EventDefines.GameEventDefine.StageRewardPickEvent>(OnHandleEventMessage);
            _eventGroup.AddListener<GameScripts.EventDefines.GameEventDefine.StageEndEvent>(OnHandleEventMessage);
        }

        private void OnHandleEventMessage(UniFramework.Event.IEventMessage message)
        {
            // The checks are independent ifs; an unlock jumps the panel to the new maximum stage.
            if (message is GameScripts.EventDefines.GameEventDefine.StageUnlockEvent)
            {
                _curStageIndex = GameBase.Locator.DataManager.GetMaxStageIndex();
                UpdateStageIndex();
            }
            
            if (message is GameScripts.EventDefines.GameEventDefine.StageRewardPickEvent)
            {
                UpdateStageIndex();
            }
            
            if (message is GameScripts.EventDefines.GameEventDefine.StageEndEvent)
            {
                UpdateStageIndex();
                // Star sprites also refresh here, since UpdateStageIndex leaves them unchanged.
                UpdateStarImg();
            }
        }
    }
}
