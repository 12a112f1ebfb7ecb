// The Gameplay scene: the story's canvas (talk panel with the text box, the speakers' panels, the
// choice panels and the extras the actions show), the app object with the story scripts and each
// chapter's scene set, the background canvas, the rigged actors and the camera that turns to them.
using System.Collections.Generic;
using System.Linq;
using Anima2D;
using TemplateStory;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>
        /// Builds the whole Gameplay scene in one pass. Build.Make reuses a child that already has
        /// the name, so paths named twice (Actor_Text, Actor_Narator_Clock, Phone, Particle System)
        /// extend one object rather than making a second. Later steps look up objects that earlier
        /// steps made, so the order of the blocks matters.
        /// </summary>
        static void Gameplay()
        {
            GameObject canvas = StoryStage.Canvas();
            GameObject talk = Build.Make(canvas, "Panel/Talk");
            // The app object carries these four components. ActorManager and
            // BackgroundMusicSwitcher are read back from it for SceneCreator near the end, and
            // StoryManager and SceneCreator are added to it later.
            GameObject app = Build.Root("Aplikacija", typeof(Aplikacija), typeof(ActorManager), typeof(ActionManager), typeof(BackgroundMusicSwitcher));
            app.GetComponent<Aplikacija>().rateUrlGooglePlay = StoryStage.StoreUrl;
            // Everything built below Prefabs is a template for SceneCreator and ActorCreator.
            // Deactivating the root keeps all of those templates inactive in the hierarchy.
            GameObject prefabs = Build.Root("Prefabs");
            prefabs.SetActive(false);

            // The text box: its open clip, each speaker panel's and the camera's turn end by typing the line.
            TextBox box = Build.Make<RectTransform>(talk, "TextBox").gameObject.AddComponent<TextBox>();
            Build.Make<Text>(talk, "TextBox/Text");
            // Setting IsOpen=True on the box's own animator sends AnimScaleFinish back to the box
            // after the default ClipTime delay of 0.3 seconds.
            StoryStage.Clip(box.gameObject, "IsOpen=True", box.gameObject, "AnimScaleFinish");
            Build.Make<Button>(talk, "ButtonEOL").onClick.AddPersistentListener(box, "EndOfLine");
            Button next = Build.Make<Button>(talk, "ButtonNext");
            next.onClick.AddPersistentListener(box, "Next");
            // Each of the three speaker panels gets a CanvasGroup, an emotion image and four
            // holder children. Its open clip reports to the shared text box, not to the panel
            // itself.
            foreach (string speaker in new[] { "Actor_Text", "Actor_Narator", "Actor_Narator_Clock" })
            {
                GameObject panel = Build.Make(talk, speaker, typeof(CanvasGroup));
                Build.Make<Image>(panel, "emotion");
                foreach (string part in new[] { "PositionTexBox", "Image", "Cloud", "ImageNarator" })
                    Build.Make(panel, "HolderTexBox/" + part);
                StoryStage.Clip(panel, "IsOpen=True", box.gameObject, "AnimScaleFinish");
            }
            // The shared text box's panel: the code shows and hides it through its CanvasGroup.
            Build.Make(talk, "Actor_Text", typeof(ShownWhenClosed));
            // Build.Make finds the Actor_Text made in the loop above. The Text goes on Name, and
            // Name gets its own child Text.
            Build.Make(talk, "Actor_Text/Name", typeof(Text));
            Build.Make<Text>(talk, "Actor_Text/Name/Text");
            // The two hands sit under the Image made in the speaker loop. Shadow and Clock are
            // created here as plain objects on the way down the path.
            foreach (string hand in new[] { "mala", "velika" })
                Build.Make<RectTransform>(talk, "Actor_Narator_Clock/HolderTexBox/Image/Shadow/Clock/" + hand);
            // Build.Make returns the existing clock panel, and StoryStage.Clip reuses its
            // Animator. This adds a second IsOpen=True clip on that animator, which sends
            // FinishAnimationClock to the app object.
            StoryStage.Clip(Build.Make(talk, "Actor_Narator_Clock"), "IsOpen=True", app, "FinishAnimationClock");
            // The camera gets three parameters: MoveCameraLeft, MoveCameraRight and
            // MoveCameraRightOld. Each ends by sending AnimScaleFinish to the text box, like the
            // panels do.
            GameObject camera = Build.Root("Actor Camera", typeof(Camera), typeof(EnableCameraDepthInForward));
            foreach (string turn in new[] { "Left", "Right", "RightOld" })
                StoryStage.Clip(camera, "MoveCamera" + turn, box.gameObject, "AnimScaleFinish");

            StoryManager story = app.AddComponent<StoryManager>();
            Build.Make<RectTransform>(talk, "BlackCoverChoiceser");
            // Both answer lists must exist before Choices runs, because Choices appends each
            // panel's four buttons to the list it is given. listBtnAnswers ends up holding
            // Choiceser's Answer0 to Answer3, and listBtnAnswersQuest holds ChoiceserQuest's.
            story.listBtnAnswers = new List<GameObject>();
            story.listBtnAnswersQuest = new List<GameObject>();
            story.choiceser = Choices(talk, "Choiceser", story, "ChoseAnswer", story.listBtnAnswers, app);
            story.choiceserQuest = Choices(talk, "ChoiceserQuest", story, "ChoseAnswerQuest", story.listBtnAnswersQuest, app);
            Build.Make<Text>(talk, "ChapterName/Holder/Text");

            // The extras the actions show or move; those only ever shown start hidden.
            MomentHolder moments = Build.Make<MomentHolder>(talk, "Moments");
            // The holder gets the ButtonNext object itself. The extra ContinueStory button also
            // calls TextBox.Next and starts inactive.
            moments.enableNextLine = next.gameObject;
            moments.continueStory = Build.Make(talk, "ContinueStory", typeof(Button));
            moments.continueStory.GetComponent<Button>().onClick.AddPersistentListener(box, "Next");
            moments.continueStory.SetActive(false);
            ShareManager share = Build.Make<ShareManager>(talk, "MomentShare");
            Image shot = Build.Make<Image>(talk, "MomentShare/Moment");
            shot.sprite = Resources.Load<Sprite>("TemplateStory/Moments/moment_1");
            // The Share button hands the Moment image to SetShareDesign. Resources.Load gives null
            // if no sprite is stored at that path.
            Build.Make<Button>(talk, "MomentShare/Share").onClick.AddPersistentListener(share, "SetShareDesign", shot);
            Build.Make<ParticleSystem>(talk, "Particle/Sparks");
            // Nine extras get an Animator. The next loop hides seven of them, leaving
            // BasketballMoving/Ball and ShowItem active.
            foreach (string shown in new[] { "BasketballMoving/Ball", "PaperFlaying", "FoundPhoto", "FoundItem", "FoundItem2", "Unconscious", "ShowItem", "Flower_Pedro", "Me_Steven" })
                Build.Make(talk, shown, typeof(Animator));
            // This lookup has to follow the loop above: Find on a name not yet made returns null,
            // and reading gameObject from it would throw.
            foreach (string hidden in new[] { "PaperFlaying", "FoundPhoto", "FoundItem", "FoundItem2", "Unconscious", "Flower_Pedro", "Me_Steven" })
                talk.transform.Find(hidden).gameObject.SetActive(false);
            LAconcert concert = Build.Make<LAconcert>(talk, "Concert");
            concert.john = Build.Make(talk, "Concert/John");
            concert.tyler = Build.Make(talk, "Concert/Tyler");
            // Both concert performers start inactive until the concert code shows them.
            concert.john.SetActive(false);
            concert.tyler.SetActive(false);
            GameObject game = Build.Make(talk, "MiniGame", typeof(Animator));
            Build.Make(game, "Boar", typeof(Animator));
            Build.Make(game, "Bear", typeof(Animator));
            // MainModule is a struct, but its setters write through to the particle system. The
            // copy in fire still sets it to play once for one second.
            ParticleSystem.MainModule fire = Build.Make<ParticleSystem>(game, "Particle System").main;
            fire.loop = false;
            fire.duration = 1f;
            // Build.Make finds the first Particle System child and makes a second object with the
            // same name beneath it.
            Build.Make<ParticleSystem>(game, "Particle System/Particle System");
            // A new MiniGameInScene is added to the MiniGame object, and its Fire method becomes
            // the Fire button's click.
            Build.Make<Button>(game, "Fire").onClick.AddPersistentListener(game.AddComponent<MiniGameInScene>(), "Fire");

            // The prefabs SceneCreator and ActorCreator place: actors, canvas actors, background, prolog, moment.
            GameObject me = Build.Make(prefabs, "Me", typeof(Animator));
            ActorControl meControl = me.AddComponent<ActorControl>();
            // The Me template uses fixed part counts: Hair/0 to Hair/3, Clothes/0 to Clothes/8,
            // and Accessories/0 and Accessories/1.
            meControl.hairTypes = Outfits(me, "Hair", 4);
            meControl.clothes = Outfits(me, "Clothes", 9);
            meControl.accessories = Outfits(me, "Accessories", 2);
            // Each hair type's first outfit object gets a SpriteMeshInstance, so hair[i] belongs
            // to hairTypes[i].
            meControl.hair = meControl.hairTypes.Select(h => h.outfit[0].AddComponent<SpriteMeshInstance>()).ToArray();
            meControl.eyes = new[] { Build.Make<SpriteRenderer>(me, "Face/Eyes") };
            // Face already exists from the Eyes path above. The skin control, the face
            // SpriteRenderer and the Lips child all attach to that one object.
            ActorSkinControl skin = Build.Make<ActorSkinControl>(me, "Face");
            skin.skinBody = new[] { Build.Make<SpriteMeshInstance>(me, "Body") };
            skin.skinFace = new[] { Build.Make<SpriteRenderer>(me, "Face") };
            skin.lips = new[] { Build.Make<SpriteRenderer>(me, "Face/Lips") };
            meControl.emotions = Build.Make(me, "Face/Emotions").transform;
            foreach (string emotion in new[] { "Neutral", "Joy", "Happy", "Sad" })
                Build.Make(me, "Face/Emotions/" + emotion);
            meControl.bowWepon = Build.Make(me, "Bow");
            GameObject hiro = Build.Make(prefabs, "Hiro", typeof(Animator));
            ActorControl hiroControl = hiro.AddComponent<ActorControl>();
            // Hiro's helmet starts hidden, and Neutral is his only face.
            hiroControl.helmet = Build.Make(hiro, "Helmet");
            hiroControl.helmet.SetActive(false);
            hiroControl.emotions = Build.Make(hiro, "Emotions").transform;
            Build.Make(hiro, "Emotions/Neutral");
            // Both lists name each actor after its template, Me and Hiro. Every scene built below
            // is handed this same people list object, not a copy of it.
            var people = new List<SceneContainer.SceneActor>();
            var creator = Build.Root("Actors", typeof(ActorCreator)).GetComponent<ActorCreator>();
            foreach (GameObject actor in new[] { me, hiro })
            {
                people.Add(new SceneContainer.SceneActor { name = actor.name, actor = actor });
                creator.actors.Add(new ActorCreator.Actor { name = actor.name, actor = actor });
            }
            GameObject ana = CanvasActor(prefabs, "Actor_Ana");
            GameObject chat = CanvasActor(prefabs, "Actor_Chat_Sms");
            SMSManager sms = Build.Make<SMSManager>(chat, "Phone");
            sms.messageApp = Build.Make(chat, "Phone/Messages").transform;
            // The Phone object holds both the SMSManager and the ScrollRect that shows the
            // messages under Phone/Messages.
            sms.messageAppView = Build.Make<ScrollRect>(chat, "Phone");
            sms.meMessage = Bubble(prefabs, "MessageMe");
            sms.otherMessage = Bubble(prefabs, "MessageOther");
            GameObject phone = CanvasActor(prefabs, "Actor_Ana_Phone");
            PhoneManager call = Build.Make<PhoneManager>(phone, "Phone");
            call.inCallPhone = Build.Make(phone, "Phone/InCall");
            call.callPhone = Build.Make(phone, "Phone/Call");
            // The call screen's name label shows the fixed actor name Ana through
            // ActorNameForPhones.
            Build.Make(phone, "Phone/Name", typeof(Text), typeof(ActorNameForPhones)).GetComponent<ActorNameForPhones>().actorName = "Ana";
            Build.Make(phone, "Phone/Text", typeof(Text), typeof(TextBoxShadow));
            foreach (GameObject panel in new[] { chat, phone })
                Build.Make(panel, "Phone", typeof(Animator));
            // The call screen is closed until its "Phone" action opens it.
            Build.Make(phone, "Phone", typeof(StartsClosed));
            GameObject background = Build.Make(prefabs, "Panel");
            Build.Make(background, "Background", typeof(Animator));
            Build.Make(background, "Background/Image1/Sentinel1");
            Build.Make(background, "Background/Image1/Sentinel2");
            GameObject moment = Build.Make(prefabs, "Moment");
            moment.AddComponent<MomentsSounds>().audioInOrder = new[] { new AudioClip() };
            // Each ClipOnEnable starts its own timer whenever the moment is enabled. After 0.5
            // seconds it sends PlayNextSound, and after 2 seconds AnimationEndEvent, both by
            // SendMessage on this object. Disabling the template keeps both timers idle until a
            // copy is shown.
            ClipOnEnable.Add(moment, 0.5f, "PlayNextSound");
            ClipOnEnable.Add(moment, 2f, "AnimationEndEvent");
            moment.SetActive(false);

            // Each chapter's scene set: every scene shows the rigged actors and Ana; a chapter's first
            // scene has the prolog; scene_6 has the moment and the chat and phone actors.
            GameObject[] canvasActors = { ana, chat, phone };
            // Every call shares the moment, the background, the canvas actor array and the people
            // list. Build.Make finds BackgroundProlog on later calls, so both chapters get one
            // prolog object. In Chapter("scene_5 scene_6"), scene_5 (index 0) gets the prolog and
            // Ana only, while scene_6 gets the moment and canvas actors 0, 1 and 2: Ana, chat and
            // phone. selectedMoments = { ... } adds to the scene's existing list rather than
            // assigning a new one.
            SceneContainer Chapter(string names) => new SceneContainer
            {
                moments = new SceneContainer.ObjectPool { objects = new[] { moment } },
                backgrounds = new SceneContainer.ObjectPool { objects = new[] { background } },
                prologs = new SceneContainer.ObjectPool { objects = new[] { Build.Make(prefabs, "BackgroundProlog") } },
                canvasActors = new SceneContainer.ObjectPool { objects = canvasActors },
                audios = new SceneContainer.AudioPool { audio = new[] { new AudioClip() } },
                scenes = names.Split(' ').Select((name, i) => new SceneContainer.Scene
                {
                    name = name,
                    actors = people,
                    hasProlog = i == 0,
                    hasMoments = name == "scene_6",
                    selectedMoments = { new SceneContainer.SelectedMoment() },
                    selectedCanvasActors = name == "scene_6" ? new List<int> { 0, 1, 2 } : new List<int> { 0 },
                }).ToList(),
            };
            SceneCreator sceneCreator = app.AddComponent<SceneCreator>();
            sceneCreator.allScenes = new[] { Chapter("scene_1 scene_2 scene_3a scene_3b scene_4"), Chapter("scene_5 scene_6") };
            sceneCreator.momentHolderScript = moments;
            sceneCreator.momentHolder = moments.transform;
            sceneCreator.musicSwitcher = app.GetComponent<BackgroundMusicSwitcher>();
            sceneCreator.actorManager = app.GetComponent<ActorManager>();
            sceneCreator.storyManager = story;
            // TransitionCover is not made in this method. The lookup relies on the canvas from
            // StoryStage.Canvas already holding Panel/TransitionCover with an Animator.
            sceneCreator.transitionCover = canvas.transform.Find("Panel/TransitionCover").GetComponent<Animator>();
            sceneCreator.actorHolder = creator.transform;
            sceneCreator.canvasActorHolder = Build.Make<RectTransform>(talk, "ActorHolder");
            sceneCreator.prologHolder = Build.Make<RectTransform>(talk, "PrologHolder");
            // The background canvas is its own root, tagged Center. Adding RectTransform replaces
            // the object's plain Transform.
            GameObject back = Build.Root("CanvasBack");
            back.tag = "Center";
            sceneCreator.backgroundHolder = back.AddComponent<RectTransform>();
            // Empty sits under the inactive Prefabs root, so it starts inactive too.
            sceneCreator.emptyGameObject = Build.Make(prefabs, "Empty");
            TestTools(canvas);
        }

        /// <summary>A choice panel, closed until a choice opens it, with its four answer buttons, each handing itself to the choose method.</summary>
        static GameObject Choices(GameObject talk, string name, StoryManager story, string choose, List<GameObject> buttons, GameObject app)
        {
            // Each choice panel carries ChoiceClip, an Animator and StartsClosed, and starts
            // closed.
            GameObject panel = Build.Make(talk, name, typeof(ChoiceClip), typeof(Animator), typeof(StartsClosed));
            Build.Make(panel, "TextHolder/PositionTexBox");
            // Opening sends ChoserAnima with 1 at once. Closing sends ChoserAnima with 2 at once,
            // then ChoserAnima with 0 after ClipTime. Closing also sends CheckFinishChoiceser to
            // the app after ClipTime.
            StoryStage.Clip(panel, "IsOpen=True", panel, "ChoserAnima", 1, 0f);
            StoryStage.Clip(panel, "IsOpen=False", panel, "ChoserAnima", 2, 0f);
            StoryStage.Clip(panel, "IsOpen=False", panel, "ChoserAnima", 0);
            StoryStage.Clip(panel, "IsOpen=False", app, "CheckFinishChoiceser");
            // Buttons are appended in index order, so buttons[i] is Answer i. Each click passes
            // its own button to the choose method.
            for (int i = 0; i < 4; i++)
            {
                GameObject button = Build.Make(panel, "Answer" + i, typeof(Button), typeof(Animator));
                Build.Make<Text>(button, "Text");
                button.GetComponent<Button>().onClick.AddPersistentListener(story, choose, button);
                buttons.Add(button);
            }
            return panel;
        }

        /// <summary>count children of a part group, each one outfit of the avatar.</summary>
        static GameObjectList[] Outfits(GameObject actor, string group, int count) =>
            Enumerable.Range(0, count).Select(i => new GameObjectList { outfit = new[] { Build.Make(actor, group + "/" + i) } }).ToArray();

        /// <summary>A speaker shown on the canvas: its emotion image and the place for the text box.</summary>
        static GameObject CanvasActor(GameObject prefabs, string name)
        {
            // A canvas speaker template: a CanvasGroup on the actor, an emotion Image, and the
            // point where the text box is placed.
            GameObject actor = Build.Make(prefabs, name, typeof(CanvasGroup));
            Build.Make<Image>(actor, "emotion");
            Build.Make(actor, "HolderTexBox/PositionTexBox");
            return actor;
        }

        /// <summary>A chat bubble whose text follows the text box until a newer bubble comes.</summary>
        static GameObject Bubble(GameObject prefabs, string name)
        {
            GameObject bubble = Build.Make(prefabs, name, typeof(Text), typeof(TextBoxShadow), typeof(Message));
            // The Message reads its text through the TextBoxShadow on its own object.
            bubble.GetComponent<Message>().textScript = bubble.GetComponent<TextBoxShadow>();
            return bubble;
        }
    }

    /// <summary>The parts Gameplay and EndMenu share, and the clip events they play.</summary>
    static class StoryStage
    {
        /// <summary>
        /// Default delay for Clip, and the timing passed to MenuCanvas for the two story scenes.
        /// The editor and main menu pass 0.5 instead.
        /// </summary>
        public const float ClipTime = 0.3f;
        /// <summary>
        /// Given to Aplikacija.rateUrlGooglePlay in both Gameplay and EndMenu.
        /// </summary>
        public const string StoreUrl = "https://example.com/store/story";

        /// <summary>The scene's Canvas with its home button.</summary>
        public static GameObject Canvas()
        {
            GameObject canvas = Scenes.MenuCanvas(ClipTime);
            // The Home button calls GoToHome on the ScenaControler found on the canvas.
            Build.Make<Button>(canvas, "Home").onClick.AddPersistentListener(canvas.GetComponent<ScenaControler>(), "GoToHome");
            return canvas;
        }

        /// <summary>A clip of the object's animator: setting the parameter sends the method to the target once the clip has played.</summary>
        public static void Clip(GameObject obj, string parameter, GameObject target, string method, object argument = null, float delay = ClipTime)
        {
            // Reusing an existing Animator lets repeated Clip calls on one object register all
            // their parameters on a single animator.
            Animator animator = obj.GetComponent<Animator>() ?? obj.AddComponent<Animator>();
            // The argument defaults to null, so the method gets no argument unless a caller such
            // as Choices passes one.
            EngineHost.OnAnimatorParameter(animator, parameter, delay, target, method, argument);
        }
    }
}
