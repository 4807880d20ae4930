/*
 * Cycles through the children of one transform so that exactly one is active at a time, advancing
 * automatically every switchInterval seconds unless paused. Awake picks a random starting child
 * and hooks the four buttons. Update accumulates frame time and steps forward. The previous and
 * next handlers step manually and restart the timer, while pause and play only flip isPaused,
 * which Update checks each frame.
 */
using System;
using NovaSamples.UIControls;
using UnityEngine;

public class CarouselController : MonoBehaviour
{
    [SerializeField]
    private float switchInterval = 2f;
    [SerializeField]
    private float elapsedTime;
    [SerializeField]
    private int currentIndex;
    [SerializeField]
    private Button previousButton;
    [SerializeField]
    private Button nextButton;
    [SerializeField]
    private Button pauseButton;
    [SerializeField]
    private Button playButton;
    [SerializeField]
    private bool isPaused;
    [SerializeField]
    private Transform carouselItems;

    void Awake()
    {
        // Random.Range with int arguments excludes the maximum, so with 4 children the start index
        // is 0 to 3. carouselItems needs at least one child, because later steps take the index
        // modulo childCount.
        currentIndex = UnityEngine.Random.Range(0, carouselItems.childCount);

        for (int i = 0; i < carouselItems.childCount; i++)
        {
            carouselItems.GetChild(i).gameObject.SetActive(i == currentIndex);
        }

        elapsedTime = 0f;

        previousButton.OnClicked.AddListener(HandlePreviousButtonClick);
        nextButton.OnClicked.AddListener(HandleNextButtonClick);
        pauseButton.OnClicked.AddListener(HandlePauseButtonClick);
        playButton.OnClicked.AddListener(HandlePlayButtonClick);
    }

    void Update()
    {
        if (isPaused)
            return;

        // No time accumulates while paused, so pressing play resumes from the elapsed time reached
        // before the pause.
        elapsedTime += Time.deltaTime;

        if (elapsedTime >= switchInterval)
        {
            ShowNextObject();
            elapsedTime = 0f;
        }
    }

    private void ShowNextObject()
    {
        currentIndex = (currentIndex + 1) % carouselItems.childCount;
        UpdateActiveObject();
    }

    private void ShowPreviousObject()
    {
        // Adding childCount before the modulo keeps the result non-negative: with 4 children,
        // index 0 gives (0 - 1 + 4) % 4 = 3, wrapping to the last child.
        currentIndex = (currentIndex - 1 + carouselItems.childCount) % carouselItems.childCount;
        UpdateActiveObject();
    }

    private void UpdateActiveObject()
    {
        for (int i = 0; i < carouselItems.childCount; i++)
        {
            carouselItems.GetChild(i).gameObject.SetActive(i == currentIndex);
        }
    }

    private void HandlePreviousButtonClick()
    {
        ShowPreviousObject();
        // Resetting the timer gives a manually chosen item a full interval before the automatic
        // switch.
        elapsedTime = 0f;
    }

    private void HandleNextButtonClick()
    {
        ShowNextObject();
        elapsedTime = 0f;
    }

    private void HandlePauseButtonClick()
    {
        isPaused = true;
    }

    private void HandlePlayButtonClick()
    {
        isPaused = false;
    }

    private void OnDestroy()
    {
        // Removes the same method-group handlers added in Awake, so the buttons stop calling into
        // this component once it is destroyed.
        previousButton.OnClicked.RemoveListener(HandlePreviousButtonClick);
        nextButton.OnClicked.RemoveListener(HandleNextButtonClick);
        pauseButton.OnClicked.RemoveListener(HandlePauseButtonClick);
        playButton.OnClicked.RemoveListener(HandlePlayButtonClick);
    }
}
