// The builders of the game's four scenes: the objects that the scripts find by name or tag, with
// their public fields set, as the engine's scene files would hold them.
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Host
{
    public static class SceneBuilders
    {
        public static void Register()
        {
            Engine.RegisterScene(Scenes.GameScene, GameScene);
            Engine.RegisterScene(Scenes.GiftScene, GiftScene);
            Engine.RegisterScene(Scenes.CharacterUnlockScene, CharacterUnlockScene);
            Engine.RegisterScene(Scenes.CharacterSelector, CharacterSelectorScene);
        }

        static GameObject Panel(GameObject parent, string name, bool active)
        {
            var panel = Assets.Child(parent, name, Vector3.zero);
            panel.SetActive(active);
            return panel;
        }

        static Text Label(GameObject parent, string name, string text = "")
        {
            var label = Assets.Child(parent, name, Vector3.zero).AddComponent<Text>();
            label.text = text;
            return label;
        }

        static Button Button(GameObject parent, string name)
        {
            return Assets.Child(parent, name, Vector3.zero).AddComponent<Button>();
        }

        static AudioSource Sound(GameObject parent, string clip, float length)
        {
            var source = Assets.Child(parent, clip + "Sound", Vector3.zero).AddComponent<AudioSource>();
            source.clip = new AudioClip(clip, length);
            return source;
        }

        static GameObject MainCamera()
        {
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.transform.position = new Vector3(0f, 20f, 0f);
            camera.AddComponent<Camera>().backgroundColor = new Color(0.1f, 0.1f, 0.2f);
            return camera;
        }

        static void GameScene()
        {
            var camera = MainCamera();
            camera.AddComponent<CameraShaker>();
            camera.AddComponent<FollowPlayer>().offset = new Vector3(-10f, 14f, -10f);
            camera.AddComponent<SizeByAspectRatio>();
            camera.AddComponent<MoveForward>();
            camera.AddComponent<BWEffect>();
            camera.AddComponent<VignetteAndChromaticAberration>();
            camera.AddComponent<UseSoundSettings>();
            camera.AddComponent<FPSDisplay>();

            var music = new GameObject("MusicPlayer") { tag = "MusicPlayer" };
            var musicSource = music.AddComponent<AudioSource>();
            musicSource.clip = new AudioClip("Music", 120f);
            musicSource.loop = true;
            music.AddComponent<MusicPlayer>().audioSource = musicSource;

            new GameObject("GASpawner").AddComponent<GASPawner>().googleAnalyticsPrefab = Assets.Analytics;

            var ui = new GameObject("GameUI");
            var gameUI = ui.AddComponent<GameUI>();
            gameUI.pointsText = Label(ui, "Points");
            gameUI.topScoreText = Label(ui, "TopScore");
            gameUI.coinsText = Label(ui, "Coins");
            gameUI.JumpResultText = Label(ui, "JumpResult");
            gameUI.GameName = Assets.Child(ui, "GameName", Vector3.zero);
            gameUI.GameName.AddComponent<PingPongScale>();

            var menuObject = new GameObject("Menu");
            var menu = menuObject.AddComponent<Menu>();
            menu.gameOverMenu = Panel(menuObject, "GameOverPanel", false);
            menu.restartButton = Button(menu.gameOverMenu, "Restart");
            menu.selectCharacterButton = Button(menu.gameOverMenu, "SelectCharacter");
            menu.getGiftButton = Button(menu.gameOverMenu, "GetGift");
            menu.getGiftButtonText = Label(menu.getGiftButton.gameObject, "GetGiftText");
            menu.unlockCharacterButton = Button(menu.gameOverMenu, "UnlockCharacter");
            menu.coinsForAdButton = Button(menu.gameOverMenu, "CoinsForAd");
            menu.settingsButton = Button(menu.gameOverMenu, "Settings");
            menu.creditsButton = Button(menu.gameOverMenu, "Credits");

            menu.settingsMenu = Panel(menuObject, "SettingsPanel", false);
            menu.soundSettingsButton = Button(menu.settingsMenu, "Sound");
            Label(menu.soundSettingsButton.gameObject, "SoundText");
            menu.tutorialSettingsButton = Button(menu.settingsMenu, "Tutorial");
            menu.clearSettingsButton = Button(menu.settingsMenu, "ClearSettings");
            menu.settingsBackButton = Button(menu.settingsMenu, "SettingsBack");

            menu.creditsMenu = Panel(menuObject, "CreditsPanel", false);
            menu.gameVersionText = Label(menu.creditsMenu, "Version");
            menu.creditsBackButton = Button(menu.creditsMenu, "CreditsBack");
            Button(menu.creditsMenu, "CreditsLink").gameObject.AddComponent<ButtonGoToUrl>().url = "https://example.com/credits";

            menu.tutorialScreen = Panel(menuObject, "TutorialPanel", false);
            Label(menu.tutorialScreen, "TutorialText", "Tap to jump, tap again in the air to jump twice");
            menu.tutorialOKButton = Button(menu.tutorialScreen, "TutorialOK");

            var board = new GameObject("BoardCreator");
            board.AddComponent<CubeHolder>();
            board.AddComponent<CloudGenerator>().cloud = Assets.Cloud;
        }

        static void GiftScene()
        {
            MainCamera();
            var uiObject = new GameObject("GiftUI");
            var ui = uiObject.AddComponent<GiftUI>();
            ui.GetCoinRewardButton = Button(uiObject, "OpenGift");
            ui.BackButton = Button(uiObject, "Back");
            ui.PlayGameButton = Button(uiObject, "Play");
            ui.PlayGameButton.gameObject.SetActive(false);
            ui.GiftAmmountDisplay = Label(uiObject, "GiftAmount");
            ui.GiftAmmountDisplay.gameObject.SetActive(false);
            ui.coinsAudio = Sound(uiObject, "Coins", 1.5f);
            new GameObject("GiftSpawner").AddComponent<GiftSpawner>().giftPrefabs = new[] { Assets.Gift };
        }

        static void CharacterUnlockScene()
        {
            MainCamera();
            var machine = new GameObject("Machine");
            Assets.Art(machine);
            for (var i = 0; i < 6; i++)
            {
                var pixel = Assets.Child(machine, "Pixel", Vector3.zero);
                Assets.Art(pixel);
                pixel.AddComponent<Rigidbody>();
                pixel.AddComponent<PixelFallReset>();
            }

            var uiObject = new GameObject("CharacterUnlockUI");
            var ui = uiObject.AddComponent<CharacterUnlockUI>();
            ui.CharacterUnlockButton = Button(uiObject, "Unlock");
            ui.BackButton = Button(uiObject, "Back");
            ui.PlayGameButton = Button(uiObject, "Play");
            ui.PlayGameButton.gameObject.SetActive(false);
            ui.CharacterNameText = Label(uiObject, "CharacterName");
            ui.CharacterNameText.gameObject.SetActive(false);
            ui.CharacterIsNewText = Label(uiObject, "New", "NEW!");
            ui.CharacterIsNewText.gameObject.SetActive(false);
            var flash = Assets.Child(uiObject, "WhiteFlash", Vector3.zero);
            ui.whiteFlashImage = flash.AddComponent<Image>();
            flash.AddComponent<WhiteFlashEffect>().whiteIntensityCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.1f, 1f), new Keyframe(0.6f, 0f));
            flash.SetActive(false);
            ui.dygEnd = new AudioClip("DygEnd", 1f);
            ui.dygAudio = Sound(uiObject, "Dyg", 1.2f);
            ui.dygAudio.loop = true;
            ui.bell1Audio = Sound(uiObject, "Bell1", 1.2f);
            ui.bell2Audio = Sound(uiObject, "Bell2", 2f);
            ui.stringAudio = Sound(uiObject, "String", 3f);
        }

        static void CharacterSelectorScene()
        {
            var camera = MainCamera();
            var selector = camera.AddComponent<CharacterSelector>();
            var purchaser = camera.AddComponent<Purchaser>();
            var canvas = new GameObject("Canvas");
            selector.selectedCharacterName = Label(canvas, "SelectedName");
            selector.playSelectedCharacterButton = Button(canvas, "Play");
            Label(selector.playSelectedCharacterButton.gameObject, "PlayText");
            selector.disabledCharacterMaterial = Assets.Disabled;
            Button(canvas, "RestorePurchases").onClick.AddListener(purchaser.RestorePurchases);
        }
    }
}
