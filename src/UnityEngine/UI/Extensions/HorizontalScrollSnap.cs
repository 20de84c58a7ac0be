using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// Snaps the ScrollRect content to one of the positions sampled from its children in Awake. It
    /// also shows arrows that point back toward the last unlocked level.
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    [AddComponentMenu("Layout/Extensions/Horizontal Scroll Snap")]
    public class HorizontalScrollSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {

        #region Public properties

        public Transform ScreensContainer
        {
            get { return _screensContainer; }
            set { _screensContainer = value; }
        }

        /// <summary>
        /// One position per level, taken from the page positions with every third page left out;
        /// see Awake.
        /// </summary>
        public List<Vector3> PositionsLevels { get { return this._positionsLevels; } }

        /// <summary>
        /// The Current Page that is being displayed
        /// </summary>
        public int CurrentPage { get { return _currentScreen; } }

        [Tooltip("The distance between two pages, by default 3 times the height of the control")]
        public int PageStep;

        [Tooltip("Transition speed between pages. (optional)")]
        public float transitionSpeed = 7.5f;

        [Tooltip("The screen / page to start the control on")]
        public int StartingScreen = 1;

        #endregion Public properties

        #region Private properties

        Transform _screensContainer;

        //flag for fast swipe
        private bool _fastSwipeTimer = false;

        /// <summary>
        /// indicator which consists number of swipes,user has made with his finger 
        /// </summary>
        private int _fastSwipeCounter = 0;

        /// <summary>
        /// amount off swipes user has to make to trigger fast swipe
        /// </summary>
        private int _fastSwipeTarget = 30;

        /// <summary>
        /// Toggle this value in order to use or not fast swipe
        /// </summary>
        public bool UseFastSwipe = true;

        /// <summary>
        /// define threshold for fast swipe
        /// </summary>
        public int FastSwipeThreshold = 10;
        private bool _startDrag = true;

        /// <summary>
        /// Start position for fast swipe on horizontal axis
        /// </summary>
        private Vector3 _startPosition = new Vector3();

        List<Vector3> _positions;
        List<Vector3> _positionsLevels;
        ScrollRect _scroll_rect;
        Vector3 _lerp_target;
        bool _lerp;

        [SerializeField]
        [Tooltip("The currently active page")]
        private int _currentScreen;

        private int _screens = 1;

        /// <summary>
        /// Total number of elements created
        /// </summary>
        public GameObject[] elements;
        /// <summary>
        /// Total number of elements-levels created
        /// </summary>
        public GameObject[] elementsLevels;

        public GameObject center;
        private float previousScreensContainerPosX;

        /// <summary>
        /// Lenght of list of all created elements
        /// </summary>
        private int elementsLength;
        /// <summary>
        /// Lenght of list of all distances between center and every object
        /// </summary>
        private float[] distancesForAllElements;
        public GameObject leftButton;
        public GameObject rightButton;

        private bool fastSwipe;

        #endregion Private properties

        #region Unity methods

        /// <summary>
        /// Positions are sampled here, and again by AddChild and RemoveChild when the pages change.
        /// </summary>
        void Awake()
        {
            // elements must be assigned before Awake; the distance buffer is sized to it once.
            elementsLength = elements.Length;
            distancesForAllElements = new float[elementsLength];
            _scroll_rect = gameObject.GetComponent<ScrollRect>();

            _screensContainer = _scroll_rect.content;
            _screens = _screensContainer.childCount;

            // Any inspector value is overridden, so the control opens at normalized position 0,
            // the first page.
            StartingScreen = 1;

            _lerp = false;

            _positions = new List<Vector3>();
            if (_screens > 0)
            {
                // Page i is reached at normalized position i / (_screens - 1), and the content's
                // local position there is recorded. With 5 children that is 0, 0.25, 0.5, 0.75 and
                // 1. The divisor requires at least two children.
                for (int i = 0; i < _screens; ++i)
                {
                    _scroll_rect.horizontalNormalizedPosition = i * 1f / (_screens - 1);
                    _positions.Add(_screensContainer.localPosition);
                }
            }

            // Keeps pages whose index modulo 3 is 0 or 1 and drops every third, so 7 pages give
            // indices 0, 1, 3, 4, 6. Compacting in place works because j never passes i.
            _positionsLevels = new List<Vector3>(_positions);
            int j = 0;
            for (int i=0; i<_positionsLevels.Count; i++)
            {
                if ((i+3)%3 == 0 || (i + 3) % 3 == 1)
                {
                    _positionsLevels[j] = _positionsLevels[i];
                    j++;
                }
            }

            // Trims the tail left over after compaction.
            _positionsLevels.RemoveRange(j, _positionsLevels.Count - j);

            // The sampling loop left the content on the last page, so it is moved back to the
            // start.
            _scroll_rect.horizontalNormalizedPosition = (StartingScreen - 1) * 1f / (_screens - 1);
        }

        void Start()
        {
            // A zero PageStep falls back to three times the control's width.
            if (PageStep == 0)
            {
                PageStep = (int)GetComponent<RectTransform>().rect.width * 3;
            }
            _lerp = false;

            _currentScreen = StartingScreen - 1;
            _scroll_rect.horizontalNormalizedPosition = _currentScreen * 1f / (_screens - 1);
        }

        void Update()
        {
            // Culling runs only when the container has moved. previousScreensContainerPosX starts
            // at 0, so a container resting at world x 0 is not culled until it first moves.
            float newScreensContainerPosX = _screensContainer.transform.position.x;
            if (newScreensContainerPosX != previousScreensContainerPosX)
            {
                for(int i=0; i< elementsLength; i++)
                {
                    distancesForAllElements[i] = Mathf.Abs(center.transform.position.x - elements[i].transform.position.x);
                    // Elements more than 25 world units from center on x are deactivated.
                    // activeInHierarchy is checked first so SetActive is called only on a change.
                    if (distancesForAllElements[i] > 25f)
                    {
                        if (elements[i].activeInHierarchy == true)
                        {
                            elements[i].SetActive(false);
                        }
                    }
                    else
                    {
                        if (elements[i].activeInHierarchy == false)
                        {
                            elements[i].SetActive(true);
                        }
                    }
                }
                previousScreensContainerPosX = newScreensContainerPosX;
            }

            // Each frame closes transitionSpeed * deltaTime of the remaining distance: at 60 fps
            // and 7.5 that is 12.5 percent. Lerp clamps t at 1, so a very long frame jumps
            // straight to the target.
            if (_lerp)
            {
                _screensContainer.localPosition = Vector3.Lerp(_screensContainer.localPosition, _lerp_target, transitionSpeed * Time.deltaTime);
                // Easing never lands exactly, so it stops within 0.005 units.
                if (Vector3.Distance(_screensContainer.localPosition, _lerp_target) < 0.005f)
                {
                    _lerp = false;
                }
            }

            //my check if fast swipe was made
            if (_fastSwipeTimer)
            {
                // Counts frames, not time: the 30-frame limit is half a second at 60 fps and a
                // full second at 30 fps.
                _fastSwipeCounter++;
            }

            // Both run every frame, and each scans every level through GetLastUnlockedLevelNumber.
            ToggleLeftButton();
            ToggleRightButton();

        }

        #endregion Unity methods

        /// <summary>
        /// Valid pages are 0 to _screens - 1; at either end these calls do nothing.
        /// </summary>
        public void NextScreen()
        {
            if (_currentScreen < _screens - 1)
            {
                _currentScreen++;
                _lerp = true;
                _lerp_target = _positions[_currentScreen];
            }
        }

        public void PreviousScreen()
        {
            if (_currentScreen > 0)
            {
                _currentScreen--;
                _lerp = true;
                _lerp_target = _positions[_currentScreen];
            }


        }
        /// <summary>
        /// Go ot any screen manually 
        /// </summary>
        /// <param name="screenIndex">Screen index</param>
        public void GoToScreen(int screenIndex)
        {
            // Out-of-range indices are ignored, and _currentScreen is left unchanged.
            if (screenIndex < _screens && screenIndex >= 0)
            {
                _lerp = true;
                _lerp_target = _positions[screenIndex];
            }
        }

        /// <summary>
        /// Unlike NextScreen, these leave _currentScreen alone; it is recomputed from the content
        /// position at the next drag start.
        /// </summary>
        private void NextScreenCommand()
        {
            if (_currentScreen < _screens - 1)
            {
                _lerp = true;
                _lerp_target = _positions[_currentScreen + 1];
            }
        }

        private void PrevScreenCommand()
        {
            if (_currentScreen > 0)
            {
                _lerp = true;
                _lerp_target = _positions[_currentScreen - 1];
            }
        }

        /// <summary>
        /// Returns the first nearest entry on ties, and Vector3.zero for an empty list.
        /// </summary>
        Vector3 FindClosestFrom(Vector3 start, List<Vector3> positions)
        {
            Vector3 closest = Vector3.zero;
            float distance = Mathf.Infinity;

            foreach (Vector3 position in positions)
            {
                if (Vector3.Distance(start, position) < distance)
                {
                    distance = Vector3.Distance(start, position);
                    closest = position;
                }
            }
            return closest;
        }

        /// <summary>
        /// Find current screen while dragging pages
        /// </summary>
        /// <returns></returns>
        public int CurrentScreen()
        {
            //find the closest position from current content position - wich half of the way goes
            Vector3 closestPosition = FindClosestFrom(_screensContainer.localPosition, _positions);

            // Also stores the result in _currentScreen.
            return _currentScreen = GetPageforPosition(closestPosition, _positions);
        }

        /// <summary>
        ///Get Page for current position of content 
        /// 
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        int GetPageforPosition(Vector3 pos, List<Vector3> listOfPositions)
        {
            // Unity's Vector3 == tolerates tiny differences, and pos comes from the same list.
            // Returns 0 when nothing matches.
            for (int i = 0; i < listOfPositions.Count; i++)
            {
                if (listOfPositions[i] == pos)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Editor-only clamp to 1..childCount. The lower bound is applied last, so with no children
        /// StartingScreen ends up 1.
        /// </summary>
        void OnValidate()
        {
            int pages = gameObject.GetComponent<ScrollRect>().content.childCount;
            if (StartingScreen > pages)
            {
                StartingScreen = pages;
            }

            if (StartingScreen < 1)
            {
                StartingScreen = 1;
            }
        }

        public void AddChild(GameObject GO)
        {
            // The normalized position is zeroed before reparenting, the pages sampled again, and
            // the position reapplied from _currentScreen afterwards.
            _scroll_rect.horizontalNormalizedPosition = 0;
            GO.transform.SetParent(_screensContainer);
            Awake();
            _scroll_rect.horizontalNormalizedPosition = _currentScreen * 1f / (_screens - 1);
        }
        public void RemoveChild(int index, out GameObject ChildRemoved)
        {
            ChildRemoved = null;
            // An index equal to childCount passes this check but matches no child, leaving
            // ChildRemoved null.
            if (index > -1 && index <= _screensContainer.childCount)
            {
                _scroll_rect.horizontalNormalizedPosition = 0;
                int i = 0;
                foreach (Transform child in _screensContainer.transform)
                {

                    if (i == index)
                    {
                        child.SetParent(null);
                        ChildRemoved = child.gameObject;
                        break;
                    }
                    i++;
                }

                Awake();
                if (_currentScreen > _screens - 1)
                {
                    _currentScreen = _screens - 1;
                }
                _scroll_rect.horizontalNormalizedPosition = _currentScreen * 1f / (_screens - 1);
            }
        }


        #region Interfaces

        #region Dragging
        public void OnBeginDrag(PointerEventData eventData)
        {

            // Start position and frame counter feed the fast-swipe test in OnEndDrag.
            _startPosition = _screensContainer.localPosition;
            _fastSwipeCounter = 0; // reset fast swipe counter
            _fastSwipeTimer = true;

            //find the closest position from current content position - wich half of the way goes
            _currentScreen = CurrentScreen();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // Lets the next OnDrag call OnBeginDrag again for the following drag.
            _startDrag = true;
            if (_scroll_rect.horizontal)
            {
                // check for fast swipe - only on horizontal scrolling
                if (UseFastSwipe) //use fast swipe 
                {
                    // A fast swipe needs at most 30 frames of dragging and more than
                    // FastSwipeThreshold units of horizontal travel. It then moves exactly one
                    // page, whatever the distance.
                    fastSwipe = false; //determine if fast swipe was performed
                    _fastSwipeTimer = false; //stop the timer

                    //if two below ifs are true, fast swipe will be activated
                    //firs if - checks if counter has correct value (small value means fast swipe)
                    if (_fastSwipeCounter <= _fastSwipeTarget)
                    {
                        //second if - checks if finger went far enough on horizontal axis
                        if (Mathf.Abs((_startPosition - _screensContainer.localPosition).x) > FastSwipeThreshold)
                        {
                            fastSwipe = true; //perform fast swipe only in proper conditions
                        }
                    }
                    if (fastSwipe)
                    {
                        //if starting position x is bigger than current position x, fast swipe is performed to left
                        if ((_startPosition - _screensContainer.localPosition).x > 0)
                        {
                            // A positive start-minus-current x means the content moved left, which
                            // advances to the next page.
                            NextScreenCommand();
                        }
                        else
                        {
                            PrevScreenCommand();
                        }
                        // A scroll sound still playing is stopped before SoundMenusScroll is
                        // called again.
                        if (SoundManager.Instance.soundMenusScroll.isPlaying)
                        {
                            SoundManager.Instance.soundMenusScroll.Stop();
                        }
                        SoundManager.Instance.SoundMenusScroll();
                    }
                    else
                    {
                        // Otherwise snaps to the nearest page and takes its index as current.
                        _lerp = true;
                        _lerp_target = FindClosestFrom(_screensContainer.localPosition, _positions);
                        _currentScreen = GetPageforPosition(_lerp_target, _positions);
                    }
                }
                else //use classic swipe
                {
                    _lerp = true;
                    _lerp_target = FindClosestFrom(_screensContainer.localPosition, _positions);
                    _currentScreen = GetPageforPosition(_lerp_target, _positions);
                }
            }

        }

        public void OnDrag(PointerEventData eventData)
        {
            // Dragging cancels any running snap so it does not pull against the finger.
            _lerp = false;
            if (_startDrag)
            {
                // Runs once per drag, guarded by _startDrag.
                OnBeginDrag(eventData);
                _startDrag = false;
            }

        }
        #endregion

        #region  Unlocking Levels
        public void ScrollLeftToUnlocked()
        {
            if (_currentScreen > 0)
            {
                _lerp = true;
                // The last unlocked index must be below _positionsLevels.Count, so elementsLevels
                // must not outnumber the level positions.
                _lerp_target = _positionsLevels[GetLastUnlockedLevelNumber()];
            }
        }

        public void ScrollRightToUnlocked()
        {
            if (_currentScreen <= elementsLength)
            {
                _lerp = true;
                _lerp_target = _positionsLevels[GetLastUnlockedLevelNumber()];
            }
        }

        /// <summary>
        /// Highest index whose flag is 1 among the first elementsLevels.Length entries, not the end
        /// of a contiguous run. Returns 0 when none is unlocked.
        /// </summary>
        public int GetLastUnlockedLevelNumber()
        {
            int i = 0;
            int lastUnlocked = 0;

            while (i <= elementsLevels.Length - 1)
            {
                if (Variables.isLevelUnlocked[i] == 1)
                {
                    lastUnlocked = i;
                }
                i++;
            }

            return lastUnlocked;
        }

        private int CurrentScreenBetweenLevels()
        {
            //find the closest position from current content position - wich half of the way goes
            Vector3 closestPosition = FindClosestFrom(_screensContainer.localPosition, _positionsLevels);

            // Index into _positionsLevels, not into the page list.
            return GetPageforPosition(closestPosition, _positionsLevels);
        }

        /// <summary>
        /// The left arrow shows when the view is more than one level past the last unlocked level,
        /// the right arrow when more than one before it. With level 4 unlocked last, 6 shows left,
        /// 2 shows right, and 3 to 5 show neither.
        /// </summary>
        public void ToggleLeftButton()
        {
            if(leftButton != null)
            {
                if(CurrentScreenBetweenLevels() - GetLastUnlockedLevelNumber() > 1)
                {
                    leftButton.SetActive(true);
                }
                else
                {
                    leftButton.SetActive(false);

                }
            }
        }

        public void ToggleRightButton()
        {
            if (rightButton != null)
            {
                if (CurrentScreenBetweenLevels() - GetLastUnlockedLevelNumber() < -1)
                {
                    rightButton.SetActive(true);
                }
                else
                {
                    rightButton.SetActive(false);

                }
            }
        }

        #endregion

        #endregion Interfaces


    }
}
