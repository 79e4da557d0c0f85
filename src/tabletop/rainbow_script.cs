/*
 * Coroutines tween colour and speed values in the background, and per-frame code applies them.
 * Start caches the dice transform, a MaterialPropertyBlock and the _Color property id. OnEnable
 * launches the icon colour loop when an image is assigned, and the dice colour and spin loops when
 * a mesh is assigned. The dice loops only write fields such as diceTargetColour and the two
 * rotation speeds; Update pushes them to the mesh each frame while rotateDice is set. The icon
 * colour is tweened by LeanTween directly on the image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Random = UnityEngine.Random;

namespace tabletop
{
    /// <summary>
    /// Cycles an icon and/or a dice mesh through six colours, optionally spinning them. Each
    /// coroutine stops when the component is disabled or the object leaves the active hierarchy,
    /// and restarts from OnEnable.
    /// </summary>
    public class rainbow_script : MonoBehaviour
    {
        /// <summary>
        /// Seconds for one full six-colour cycle; each step takes a sixth, e.g. 5 s gives about
        /// 0.83 s per colour.
        /// </summary>
        public float colourAnimateTime = 5.0f;
        /// <summary>
        /// Serves as degrees per frame for the image spin and as the bound of the random dice speed
        /// range; the dice speeds are also degrees per frame, since Update rotates without
        /// deltaTime.
        /// </summary>
        public float rotationSpeed = 10f;

        public Image imageToRainbow;
        public bool rotateImage = false;

        public bool rotateDice = false;
        /// <summary>
        /// Seconds for one spin cycle: each half picks a new target for one axis, tweens to it over
        /// a quarter of the cycle, then holds it for the rest of that half.
        /// </summary>
        public float diceRotateTime = 4.0f;
        public MeshRenderer diceMesh;
        private Transform diceToRotate;
        /// <summary>
        /// Degrees per frame about the dice's local X axis; tertiaryRotateSpeed plays the same role
        /// for Z.
        /// </summary>
        private float secondaryRotateSpeed;
        private float tertiaryRotateSpeed;

        /// <summary>
        /// Blended colour written by the tween callback and pushed to the mesh by Update.
        /// </summary>
        private Color diceTargetColour;
        /// <summary>
        /// Start colour for the next step, taken from the colour the previous tween actually
        /// reached.
        /// </summary>
        private Color diceLastColour;

        /// <summary>
        /// A property block tints this renderer without creating a separate material instance.
        /// </summary>
        private MaterialPropertyBlock dicePropBlock;
        private int tintID;

        /// <summary>
        /// The six stops run round the hue wheel from magenta to red, and red is next to magenta,
        /// so the loop joins without a jump.
        /// </summary>
        private Color magentaCol = new Color(1, 0, 1);
        private Color blueCol = new Color(0, 0, 1);
        private Color cyanCol = new Color(0, 1, 1);
        private Color greenCol = new Color(0, 1, 0);
        private Color yellowCol = new Color(1, 1, 0);
        private Color redCol = new Color(1, 0, 0);


        /// <summary>
        /// Each step starts a tween and waits exactly its length, so one pass takes
        /// colourAnimateTime and ends on red.
        /// </summary>
        private IEnumerator ProcessingIconRoutine()
        {
            while (gameObject.activeInHierarchy)
            {
                LeanTween.color(imageToRainbow.rectTransform, magentaCol, colourAnimateTime / 6);
                yield return new WaitForSeconds(colourAnimateTime / 6);

                LeanTween.color(imageToRainbow.rectTransform, blueCol, colourAnimateTime / 6);
                yield return new WaitForSeconds(colourAnimateTime / 6);

                LeanTween.color(imageToRainbow.rectTransform, cyanCol, colourAnimateTime / 6);
                yield return new WaitForSeconds(colourAnimateTime / 6);

                LeanTween.color(imageToRainbow.rectTransform, greenCol, colourAnimateTime / 6);
                yield return new WaitForSeconds(colourAnimateTime / 6);

                LeanTween.color(imageToRainbow.rectTransform, yellowCol, colourAnimateTime / 6);
                yield return new WaitForSeconds(colourAnimateTime / 6);

                LeanTween.color(imageToRainbow.rectTransform, redCol, colourAnimateTime / 6);
                yield return new WaitForSeconds(colourAnimateTime / 6);
            }
        }

        private IEnumerator ProcessingDiceRoutine()
        {
            // Seeding from red, the colour each pass ends on, means every step blends between
            // neighbouring stops.
            diceLastColour = redCol;

            while (gameObject.activeInHierarchy)
            {
                // A value tween is used so that the callback only stores the colour and Update
                // applies it through the property block.
                LeanTween.value(gameObject, diceLastColour, magentaCol, colourAnimateTime / 6).setOnUpdate((Color val) =>
                {
                    diceTargetColour = val;
                });
                yield return new WaitForSeconds(colourAnimateTime / 6);
                // Carries the reached colour forward, so the next step starts from what is
                // actually shown even if the tween fell short.
                diceLastColour = diceTargetColour;

                LeanTween.value(gameObject, diceLastColour, blueCol, colourAnimateTime / 6).setOnUpdate((Color val) =>
                {
                    diceTargetColour = val;
                });
                yield return new WaitForSeconds(colourAnimateTime / 6);
                diceLastColour = diceTargetColour;

                LeanTween.value(gameObject, diceLastColour, cyanCol, colourAnimateTime / 6).setOnUpdate((Color val) =>
                {
                    diceTargetColour = val;
                });
                yield return new WaitForSeconds(colourAnimateTime / 6);
                diceLastColour = diceTargetColour;

                LeanTween.value(gameObject, diceLastColour, greenCol, colourAnimateTime / 6).setOnUpdate((Color val) =>
                {
                    diceTargetColour = val;
                });
                yield return new WaitForSeconds(colourAnimateTime / 6);
                diceLastColour = diceTargetColour;

                LeanTween.value(gameObject, diceLastColour, yellowCol, colourAnimateTime / 6).setOnUpdate((Color val) =>
                {
                    diceTargetColour = val;
                });
                yield return new WaitForSeconds(colourAnimateTime / 6);
                diceLastColour = diceTargetColour;

                LeanTween.value(gameObject, diceLastColour, redCol, colourAnimateTime / 6).setOnUpdate((Color val) =>
                {
                    diceTargetColour = val;
                });
                yield return new WaitForSeconds(colourAnimateTime / 6);
                diceLastColour = diceTargetColour;
            }
        }

        /// <summary>
        /// Alternates each half cycle: first a new X speed, then a new Z speed, each drawn from
        /// -rotationSpeed to rotationSpeed. With diceRotateTime 4, each tween lasts 1 s and each
        /// half 2 s.
        /// </summary>
        private IEnumerator ProcessingDiceSpeedRoutine()
        {
            while (gameObject.activeInHierarchy)
            {
                // Reseeding from the whole seconds since startup means two dice started within the
                // same second pick the same targets. The +1 seed below keeps the Z target
                // different from the X target. The game's own random state is put back after each
                // pick, so other random results stay unaffected.
                var gameRandomState = Random.state;
                Random.InitState((int)Time.realtimeSinceStartup);
                LeanTween.value(gameObject, secondaryRotateSpeed, Random.Range(-rotationSpeed, rotationSpeed), diceRotateTime / 4).setOnUpdate((float val) =>
                {
                    secondaryRotateSpeed = val;
                });
                Random.state = gameRandomState;

                yield return new WaitForSeconds(diceRotateTime / 2);

                gameRandomState = Random.state;
                Random.InitState((int)Time.realtimeSinceStartup + 1);

                LeanTween.value(gameObject, tertiaryRotateSpeed, Random.Range(-rotationSpeed, rotationSpeed), diceRotateTime / 4).setOnUpdate((float val) =>
                {
                    tertiaryRotateSpeed = val;
                });
                Random.state = gameRandomState;
                yield return new WaitForSeconds(diceRotateTime / 2);
            }
        }

        private void Update()
        {
            // The spin rate follows the frame rate: a speed of 10 at 60 fps is 600 degrees per
            // second.
            if (rotateImage)
            {
                imageToRainbow.rectTransform.Rotate(0, 0, rotationSpeed, Space.Self);
            }

            // Both spin and tint are applied only while rotateDice is set; the dice coroutines
            // still run otherwise, but their values go unused.
            if (rotateDice)
            {
                if (diceToRotate != null)
                {
                    diceToRotate.Rotate(secondaryRotateSpeed, 0, tertiaryRotateSpeed);
                }

                if (diceMesh != null)
                {
                    // The cached block is rewritten and reapplied every frame, so the renderer
                    // follows the tweened colour.
                    dicePropBlock.SetColor(tintID, diceTargetColour);
                    diceMesh.SetPropertyBlock(dicePropBlock);
                }
            }
        }

        private void OnDisable()
        {
            // Disabling only the component does not stop its coroutines, so this keeps OnEnable
            // from stacking a second set.
            StopAllCoroutines();
        }

        private void OnEnable()
        {
            if (imageToRainbow != null)
            {
                StartCoroutine(ProcessingIconRoutine());
            }

            // Dice loops also start on the first enable, before Start; they only write fields, and
            // Unity runs Start before the first Update reads them.
            if (diceMesh != null)
            {
                StartCoroutine(ProcessingDiceRoutine());
                StartCoroutine(ProcessingDiceSpeedRoutine());
            }
        }

        private void Start()
        {
            if (diceMesh != null)
            {
                diceToRotate = diceMesh.transform;
                dicePropBlock = new MaterialPropertyBlock();
                // The property id is looked up once instead of by string every frame.
                tintID = Shader.PropertyToID("_Color");
                // Initial X spin until the first random target is tweened in.
                secondaryRotateSpeed = rotationSpeed;
            }
        }
    }
}
