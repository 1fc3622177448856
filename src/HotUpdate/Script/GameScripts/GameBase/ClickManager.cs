/*
 * Turns a left mouse press into a game event. The owner must call Update every frame, because
 * GetMouseButtonDown is true only in the frame of the press. A press over UI is ignored. Otherwise
 * a physics ray from the main camera picks the closest hit, and only a hit on the Ground layer
 * counts; anything else sends EmptyClickEvent. The hit object's name is split on underscores, and
 * the first piece chooses a handler from _clickActionDic. All the pieces are stored in _params for
 * that handler, so a name like plot_3 sends PlotClickEvent with index 3.
 */
using System;
using System.Collections.Generic;
using GameScripts.Enum;
using GameScripts.EventDefines;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GameBase
{
    public class ClickManager
    {
        /// <summary>
        /// Maps the first underscore-separated piece of a clicked name to its handler; only "plot"
        /// is registered.
        /// </summary>
        private Dictionary<string, Action> _clickActionDic;
        /// <summary>
        /// Pieces of the last handled name, set just before the handler runs so it can read its
        /// arguments by position.
        /// </summary>
        private List<string> _params;
        public ClickManager()
        {
            _clickActionDic = new Dictionary<string, Action>();
            _clickActionDic["plot"] = OnPlotClick;
        }

        public void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                if(IsPointerOverUIObject()) return;
                string objectName = GetClickName();
                if(objectName == null)
                {
                    GameEventDefine.EmptyClickEvent.SendEventMessage();
                    return;
                }
                OnHandleClickEvent(objectName);
            }
        }

        private string GetClickName()
        {
            if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hitInfo))
            {
                // Only the closest hit is checked, so a non-Ground object in front of the ground
                // makes the click empty.
                if (hitInfo.transform.gameObject.layer == (int)GameLayer.Ground)
                {
                    var objectName = hitInfo.transform.name;
                    Debug.Log("Click name => " + objectName);
                    return objectName;
                }
            }
            return null;
        }

        private void OnHandleClickEvent(string objectName)
        {
            var splitArray = objectName.Split('_');
            if(splitArray.Length < 1) return;
            if (_clickActionDic.ContainsKey(splitArray[0]))
            {
                _params = new List<string>(splitArray);
                _clickActionDic[splitArray[0]].Invoke();
            }
            else
            {
                Debug.Log("Click Action " + splitArray[0] + " not found");
            }
        }

        private void OnPlotClick()
        {
            int index;
            // Index 1 is the piece after "plot_"; a piece that is not a number sends nothing.
            if(int.TryParse(_params[1], out index))
            {
                GameEventDefine.PlotClickEvent.SendEventMessage(index);
            }
        }

        
        private bool IsPointerOverUIObject()
        {
            if(EventSystem.current == null) return false;

            // With active touches, the pointer counts as over UI if any finger is over a UI
            // element; otherwise the mouse pointer is checked.
            if (Input.touchCount > 0)
            {
                Debug.Log("Touch Count => " + Input.touchCount);
                foreach (Touch touch in Input.touches)
                {
                    PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
                    eventDataCurrentPosition.position = touch.position;
                    Debug.Log("IsPointerOverGameObject " + EventSystem.current.IsPointerOverGameObject(touch.fingerId));
                    if (EventSystem.current.IsPointerOverGameObject(touch.fingerId))
                    {
                        return true;
                    }
                }
            }
            else
            {
                PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
                eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                return EventSystem.current.IsPointerOverGameObject();
            }
            return false;
        }
    }
}
