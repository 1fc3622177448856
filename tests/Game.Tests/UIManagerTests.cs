/*
 * Checks which windows are active under each layer root of UIRoot after a window is opened, opened
 * again, closed before its prefab loads, or closed by its sign.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class UIManagerTests
    {
        // The active windows under the root of a layer ("BACK_GROUND", "NORMAL", "POP", "OVERLAY").
        private static string[] ActiveWindows(string layer)
        {
            // First throws if no root is named UIRoot. Find looks only at direct children of that
            // root, which hold the layer roots.
            var layerRoot = EngineLoop.Roots.First(root => root.name == "UIRoot").transform.Find(layer);
            // Only the direct children whose own activeSelf is set are returned, in child order.
            return Enumerable.Range(0, layerRoot.childCount)
                .Select(i => layerRoot.GetChild(i).gameObject)
                .Where(window => window.activeSelf)
                .Select(window => window.name)
                .ToArray();
        }

        [Fact]
        public void AWindowOpensUnderTheRootOfItsLayer()
        {
            var game = new GameSession();
            Assert.Equal(new[] { "UIMainView(Clone)" }, ActiveWindows("BACK_GROUND"));
            Assert.Empty(ActiveWindows("POP"));

            // 设置界面 (SETTING) 属于 POP 层
            game.Run("click MoreBtn");

            Assert.Equal(new[] { "UISettingView(Clone)" }, ActiveWindows("POP"));
            Assert.Equal(new[] { "UIMainView(Clone)" }, ActiveWindows("BACK_GROUND"));
            // The Show dump indents each layer by two spaces and each window under it by four.
            Assert.Contains("  POP\n    UISettingView(Clone)\n", game.Show());
        }

        [Fact]
        public void OpeningAnOpenWindowAgainMakesNoSecondCopy()
        {
            var game = new GameSession();
            game.Run("click MoreBtn");
            // The second click finds the window already open and leaves a single copy.
            game.Run("click MoreBtn");

            Assert.Equal(new[] { "UISettingView(Clone)" }, ActiveWindows("POP"));

            // 关闭后可以再次打开，仍只有一个
            game.Run("click UISettingView(Clone)/CloseBtn");
            Assert.Empty(ActiveWindows("POP"));
            game.Run("click MoreBtn");
            Assert.Equal(new[] { "UISettingView(Clone)" }, ActiveWindows("POP"));
        }

        [Fact]
        public void AWindowClosedBeforeItsPrefabLoadedNeverShows()
        {
            var game = new GameSession();
            GameBase.Locator.UIManager.OpenWindow(UI.WINDOWSIGN.SETTING);
            // The window is closed in the same frame it was asked for, and the ten frames that
            // follow give a pending load time to finish.
            GameBase.Locator.UIManager.CloseWindow(UI.WINDOWSIGN.SETTING);
            game.Run("frames 10");

            Assert.Empty(ActiveWindows("POP"));
        }

        [Fact]
        public void ClosingAWindowBySignRemovesItFromTheScreen()
        {
            var game = new GameSession();

            // 无尽模式界面打开时按标识关闭主界面 (CloseWindow(WINDOWSIGN.MAIN))
            game.Run("click EndlessBtn");

            Assert.Equal(new[] { "UIEndlessView(Clone)" }, ActiveWindows("BACK_GROUND"));
            Assert.DoesNotContain("UIMainView", game.Show());
        }
    }
}
