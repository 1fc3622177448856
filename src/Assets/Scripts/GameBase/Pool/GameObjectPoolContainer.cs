/*
 * Pairs one pooled GameObject with a flag marking whether it is currently in use; both values can
 * be read and overwritten freely.
 */
using UnityEngine;

namespace GameBase
{
    public class GameObjectPoolContainer
    {
        private bool _isUsed;
        public bool IsUsed
        {
            get => _isUsed;
            set => _isUsed = value;
        }

        private GameObject _gameObject = null;
        public GameObject Go
        {
            get => _gameObject;
            set => _gameObject = value;
        }
    }
}
