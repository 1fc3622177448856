/*
 * Runs the tower and monster buff managers against an EngineLoop clock that the test advances by
 * hand. Counting subclasses record each call of a lifecycle hook, and UpdateBuffs is called after
 * each frame so that expiry and updates are judged at known times. EngineLoop.Reset comes first in
 * each test so that durations count from zero.
 */
using GameScripts.GameBattle;
using GameScripts.GameBattle.MonsterBuff;
using GameScripts.GameBattle.TowerBuff;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BuffManagerTests
    {
        /// <summary>
        /// Tallies OnApply, OnUpdate and OnRemove calls, so a test can tell which instance the
        /// manager kept.
        /// </summary>
        private class CountingTowerBuff : TowerBuffBase
        {
            public int ApplyCount;
            public int UpdateCount;
            public int RemoveCount;

            /// <summary>
            /// Sets ID after the base constructor runs. Buffs with equal IDs count as the same
            /// kind.
            /// </summary>
            public CountingTowerBuff(int id, int duration) : base("monster_1", null, duration)
            {
                ID = id;
            }

            public override void OnApply() => ApplyCount++;
            public override void OnUpdate() => UpdateCount++;
            public override void OnRemove() => RemoveCount++;
        }

        private class CountingMonsterBuff : MonsterBuffBase
        {
            public int UpdateCount;
            public int RemoveCount;

            public CountingMonsterBuff(int id, int duration) : base("tower_1", null, duration)
            {
                ID = id;
            }

            public override void OnUpdate() => UpdateCount++;
            public override void OnRemove() => RemoveCount++;
        }

        [Fact]
        public void AddingABuffOfARunningKindReAppliesTheRunningBuff()
        {
            EngineLoop.Reset();
            var manager = new TowerBuffManager();
            var running = new CountingTowerBuff(1, 2);
            manager.AddBuff(running);

            // At 1.5 s, a second buff with the same ID arrives while the first is still running.
            EngineLoop.RunFrame(1.5f);
            var again = new CountingTowerBuff(1, 2);
            manager.AddBuff(again);

            // 第一次的buff本应在2秒结束，重新生效后延续到3.5秒
            EngineLoop.RunFrame(1f);
            // At 2.5 s, the first buff is still running and was applied only once. The second buff
            // was never applied or updated, so the manager keeps the first instance.
            manager.UpdateBuffs();
            Assert.Equal(1, running.ApplyCount);
            Assert.Equal(0, running.RemoveCount);
            Assert.Equal(0, again.ApplyCount);
            Assert.Equal(0, again.UpdateCount);

            // At 3.5 s, the re-applied first buff ends and is removed once.
            EngineLoop.RunFrame(1f);
            manager.UpdateBuffs();
            Assert.Equal(1, running.RemoveCount);

            // 清除时仍在生效的buff也要撤销
            var cleared = new CountingTowerBuff(2, 5);
            manager.AddBuff(cleared);
            manager.ClearAllBuff();
            Assert.Equal(1, cleared.RemoveCount);
        }

        [Fact]
        public void AnEndedBuffIsRemovedAndNoLongerUpdated()
        {
            EngineLoop.Reset();
            var manager = new MonsterBuffManager();
            // Durations of 1 s and 3 s.
            var shortBuff = new CountingMonsterBuff(1, 1);
            var longBuff = new CountingMonsterBuff(2, 3);
            manager.AddBuff(shortBuff);
            manager.AddBuff(longBuff);

            EngineLoop.RunFrame(1f);
            manager.UpdateBuffs();
            Assert.Equal(1, shortBuff.RemoveCount);
            Assert.Equal(0, longBuff.RemoveCount);

            EngineLoop.RunFrame(1f);
            manager.UpdateBuffs();
            // The short buff was updated on the first call, when it also ended, and was never
            // updated afterwards. The long buff was updated on both calls.
            Assert.Equal(1, shortBuff.UpdateCount);
            Assert.Equal(1, shortBuff.RemoveCount);
            Assert.Equal(2, longBuff.UpdateCount);
            Assert.Equal(0, longBuff.RemoveCount);
        }
    }
}
