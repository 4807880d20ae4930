/*
 * Coroutine helpers for Unity play-mode tests that drive the app's UI the way a user would. They
 * poll for objects frame by frame until a timeout, press buttons or raise pointer events, write
 * values into property editors, switch scenes, log in, and create, load or delete a lift plan
 * named "Test Lift Plan". Most failures call Debug.LogError and then throw, and the exception ends
 * the test coroutine that yielded the helper. The only shared state is a pair of static fields:
 * WaitForDataReceived fills them and WaitForServerData consumes them. Higher-level helpers chain
 * the lower ones in a fixed order, for example CreateNewLiftPlan → DeleteTestLiftPlan → LoadApp →
 * ClickButton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TalraRix.Data.DataObjects;
using TalraRix.Utilities;
using ApexAnimations;
using Battlehub.RTEditor;
using NonConvexCollider;
using Nova;
using RuntimeGizmos;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Water;
using Component = UnityEngine.Component;


/// <summary>
/// Every IEnumerator here is a coroutine and does nothing unless a test yields it or starts it.
/// Nested `yield return` of another IEnumerator runs that helper to completion first.
/// </summary>
public static class UnitTestUtil
{
    #region Variables

    //When clicking on an object or button, wait some time before performing next actions.
    public static float delay = 0.25f;
    /// <summary>
    /// Set by WaitForDataReceived and cleared by WaitForServerData when a matching message is
    /// consumed.
    /// </summary>
    static bool dataReceived = false;
    /// <summary>
    /// Holds only the latest payload. A second call to WaitForDataReceived before a wait consumes
    /// the first payload overwrites it.
    /// </summary>
    static string receivedData = "";


    #endregion

    /// <summary>
    /// Checks the condition before the first yield, so a condition that is already true finishes
    /// without waiting a frame. After that it checks once per frame. At 60 fps the default 10 s is
    /// about 600 checks. Time is scaled game time (Time.deltaTime), so Time.timeScale stretches or
    /// shrinks it.
    /// </summary>
    public static IEnumerator WaitUntil(Func<bool> condition, float timeout = 10) //default is a 10 second timeout
    {
        float timePassed = 0;

        while (!condition() && timePassed < timeout)
        {
            yield return null;
            timePassed += Time.deltaTime;
        }

        // Reaching the timeout throws even if no check succeeded. The caller gets TimeoutException
        // rather than the plain Exception used elsewhere.
        if (timePassed >= timeout)
            throw new TimeoutException(
                $"Condition was not fulfilled for {timeout} seconds.");
    }

    /// <summary>
    /// Only waits for an object to exist and returns nothing. Callers must look the object up again
    /// afterwards, as LoadApp does. With failIfNotFound false it logs and lets the test continue
    /// after the full timeout.
    /// </summary>
    public static IEnumerator TryFindObjectOfType<T>(float timeOut = 2f, bool failIfNotFound = true) where T : Component
    {
        float timer = 0;
        while (timer < timeOut)
        {
            // FindObjectOfType without arguments ignores inactive objects, so a disabled component
            // counts as not found.
            var obj = UnityEngine.Object.FindObjectOfType<T>();
            if (obj != null)
            {
                yield break;
            }

            timer += Time.deltaTime;
            yield return null;
        }

        if (failIfNotFound)
        {
            Debug.LogError($"No Object of type {typeof(T)} Found");
            throw new Exception($"No Object of type {typeof(T)} Found");
        }
        else
        {
            Debug.Log($"No Object of type {typeof(T)} Found - Moving on.");
        }
    }

    /// <summary>
    /// Unloads the active scene and then loads the named scene. LoadSceneAsync without a mode uses
    /// single mode, which replaces the loaded scenes.
    /// </summary>
    public static IEnumerator LoadScene(string sceneName)
    {
        // Unload the current scene and all its children
        yield return SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());

        // Load the new scene
        yield return SceneManager.LoadSceneAsync(sceneName);

    }

    public static IEnumerator LoadSceneIfNotActive(string sceneName)
    {
        var activeSceneName = SceneManager.GetActiveScene();
        // No-op when the active scene already has this name. This lets repeated LoadApp calls skip
        // reloading the launcher.
        if (SceneManager.GetActiveScene().name != sceneName)
        {
            // Unload the current scene and all its children
            yield return SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());

            // Load the new scene
            yield return SceneManager.LoadSceneAsync(sceneName);

        }
    }


    /// <summary>
    /// Waits up to 2 s for the named object, then tries three strategies in order. First a Button
    /// on the object, then the first Button in its children, then a raw pointer-down event on the
    /// object itself.
    /// </summary>
    public static IEnumerator ClickButton(string buttonName) // "Button" : Name of Button 
    {
        yield return TryFindGameObject(buttonName);

        var buttonObj = GameObject.Find(buttonName);
        if (buttonObj != null && buttonObj.TryGetComponent(out Button btn))
        {
            yield return ClickButton(btn);
        }
        else if (buttonObj != null && buttonObj.transform.GetComponentInChildren<Button>() != null)
        {
            yield return ClickButton(buttonObj.transform.GetComponentInChildren<Button>());
        }
        else if (buttonObj != null)
        {
            // Only pointer-down is sent, so handlers that react to click or pointer-up on this
            // object will not fire.
            ExecuteEvents.Execute(buttonObj, new PointerEventData(EventSystem.current), ExecuteEvents.pointerDownHandler);
        }
        else 
        {
            Debug.LogError($"No Button named ***{buttonName}*** Found");
            throw new Exception($"No Button named ***{buttonName}*** Found");
        }
        

        Debug.Log($"{buttonName} Pressed!");

        // Fixed pause so listeners and UI transitions can run before the next action.
        yield return new WaitForSeconds(.25f);
    }

    // assumes button component on given obj, closer to actual player action
    public static IEnumerator ClickButton(GameObject buttonObj)
    {
        if (buttonObj.TryGetComponent(out Button button))
        {
            yield return ClickButton(button);
        }
        else
        {
            Debug.LogError($"No Button Component Found on {buttonObj}");
            throw new Exception($"No Button Component Found on {buttonObj}");
        }
    }


    // this is ok for button actions but not as close to actual player action 
    // will complete certain action of the button and then perform them
    public static IEnumerator ClickButton(Button button)
    {
        Debug.Log($"UT Clicked on {button.name}");
        button.onClick.Invoke();
        yield return new WaitForSeconds(.25f);
    }

    /// <summary>
    /// With childIndex of -1, or an index beyond the child count, the named object itself receives
    /// the events. With a valid index, that child receives them instead.
    /// </summary>
    public static IEnumerator ClickMenuItem(string buttonName, int childIndex = -1) // "Button" : Name of Button 
    {
        yield return UnitTestUtil.TryFindGameObject(buttonName);

        var myButton = GameObject.Find(buttonName);

        if (myButton != null && childIndex >= 0 && myButton.transform.childCount > childIndex)
        {
            myButton = myButton.transform.GetChild(childIndex).gameObject;
        }

        if (myButton != null)
        {
            // Enter, down, click and exit are sent in that order to mimic a pointer hovering,
            // pressing and leaving, each with a fresh PointerEventData.
            ExecuteEvents.Execute(myButton, new PointerEventData(EventSystem.current), ExecuteEvents.pointerEnterHandler);

            ExecuteEvents.Execute(myButton, new PointerEventData(EventSystem.current), ExecuteEvents.pointerDownHandler);
        
            ExecuteEvents.Execute(myButton, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

            ExecuteEvents.Execute(myButton, new PointerEventData(EventSystem.current), ExecuteEvents.pointerExitHandler);
        }
        else
        {
            // Only logs here and does not throw. TryFindGameObject above already throws when the
            // name is never found.
            Debug.LogError("No Button Found");
        }

        yield return new WaitForSeconds(.25f);
    }

    /// <summary>
    /// GameObject.Find matches only active objects by name, or by hierarchy path when the string
    /// contains '/'. The first match found is used.
    /// </summary>
    public static IEnumerator TryFindGameObject(string gameObjectName, float timeOut = 2f)
    {
        float timer = 0;
        while (timer < timeOut)
        {
            var obj = GameObject.Find(gameObjectName);
            if (obj != null)
            {
                yield break;
            }

            timer += Time.deltaTime;
            yield return null;
        }

        Debug.LogError($"No gameObject named {gameObjectName} Found");
        throw new Exception($"No gameObject named {gameObjectName} Found");
    }

    /// <summary>
    /// Brings the launcher scene up, logs in if needed, then opens a sub-app. Which sub-app opens
    /// depends on the active sub-app and on subApp.
    /// </summary>
    public static IEnumerator LoadApp(SubApps myApp, SubApps subApp = SubApps.None)
    {
        //Load Product Launcher
        yield return LoadSceneIfNotActive("_ProductLauncher");
        Debug.Log("Loaded Product Launcher");

        //Wait for the Login to be enabled
        yield return TryFindObjectOfType<CredentialsChecker>();
        // Looked up again because TryFindObjectOfType only waits and does not return the
        // component.
        var loginChecker = GameObject.FindObjectOfType<CredentialsChecker>();

        //Check if logged in, if not, login
        if (GameObject.Find("LoginButton") != null)
        {
            // Account is cleared first, so the wait below is satisfied only by the login that
            // follows, not by a leftover account.
            IXTELIXSingleton<DoNotDestroyData>.Instance.Account = null;
            // URILibrary.useLocal picks between the local and remote test credentials.
            loginChecker.usernameInputField.text = URILibrary.useLocal ? "LocalTester" : "RemoteTester";
            loginChecker.passwordInputField.text = URILibrary.useLocal? "<LOCAL_TEST_PASSWORD>" : "<TEST_PASSWORD>";
            yield return ClickButton("LoginButton");
            // Uses WaitUntil's 10 s default; a slower login throws TimeoutException.
            yield return WaitUntil(() => IXTELIXSingleton<DoNotDestroyData>.Instance.Account != null);
            Debug.Log("Logged In");

        }

        //Load SubApp if needed.
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps._RiggingDesigner)
        {
            switch (subApp)
            {
                // JobsiteDesigner opens nothing, and enum values not listed in the switch also
                // fall through without action.
                case SubApps.JobsiteDesigner:
                    break;
                case SubApps.Sketchpad:
                    yield return ClickButton("Sketchpad_v2");
                    // Sketchpad and None both end with the _3DLiftPlan scene active and differ
                    // only in the button clicked.
                    yield return WaitUntil(() => SceneManager.GetActiveScene().name == "_3DLiftPlan");
                    Debug.Log("Loaded 3DLP");
                    break;
                case SubApps.None:
                    yield return ClickButton("3DLiftPlan");
                    yield return WaitUntil(() => SceneManager.GetActiveScene().name == "_3DLiftPlan");
                    Debug.Log("Loaded 3DLP");
                    break;
            }
        }
        else
        {
            yield return ClickButton("RiggingDesigner");
            yield return WaitUntil(() => SceneManager.GetActiveScene().name == "_RiggingDesigner");
            Debug.Log("Loaded RD");
        }
    }

    /// <summary>
    /// If the object found by name has no PropertyEditor, it searches every PropertyEditor for one
    /// with that name. This handles another object sharing the name. Returns the text of the first
    /// TMP_InputField on the editor or its children.
    /// </summary>
    public static string GetInputFieldValue(string editorName)
    {
        var editor = GameObject.Find(editorName);
        if (editor.GetComponent<PropertyEditor>() == null)
        {
            var editors = UnityEngine.Object.FindObjectsOfType<PropertyEditor>();
            editor = editors.FirstOrDefault(x => x.name == editorName)?.gameObject;
        }

        if (editor != null)
        {
            var inputField = editor.GetComponentInChildren<TMP_InputField>();
            if (inputField != null)
            {
                return inputField.text;
            }
            else
            {
                Debug.LogError($"No Input Field Found - {editorName}");
                throw new Exception($"No Input Field Found - {editorName}");
            }
        }
        else
        {
            Debug.LogError($"No Editor Found - {editorName}");
            throw new Exception($"No Editor Found - {editorName}");
        }
    }

    /// <summary>
    /// Resolves the editor the same way as GetInputFieldValue, then writes the value.
    /// </summary>
    public static IEnumerator SetInputFieldValue(string editorName, string value, bool submit = false)
    {
        var editor = GameObject.Find(editorName);
        if (editor.GetComponent<PropertyEditor>() == null)
        {
            var editors = UnityEngine.Object.FindObjectsOfType<PropertyEditor>();
            editor = editors.FirstOrDefault(x => x.name == editorName)?.gameObject;
        }

        if (editor != null)
        {
            var inputField = editor.GetComponentInChildren<TMP_InputField>();
            if (inputField != null)
            {
                // Setting text raises onValueChanged. onEndEdit is invoked explicitly so that
                // listeners which commit only when editing ends also run.
                inputField.text = value;
                inputField.onEndEdit.Invoke(value);
                yield return null;

                if (submit)
                {
                    // With submit true, an Enter key press is also simulated after a one-frame
                    // wait.
                    yield return HardwareKeyboard.Enter();
                }

                if (editor.TryGetComponent(out CustomFloatEditor cfe))
                {
                    // This is Unity's WaitUntil class, not the helper above, so it has no timeout
                    // and waits as long as UserInputOccured stays true.
                    yield return new WaitUntil(() => !cfe.UserInputOccured);
                }
            }
            else
            {
                Debug.LogError($"No Input Field Found - {editorName}");
                throw new Exception($"No Input Field Found - {editorName}");
            }
        }
        else
        {
            Debug.LogError($"No Editor Found - {editorName}");
            throw new Exception($"No Editor Found - {editorName}");
        }

        yield return new WaitForSeconds(.25f);
    }

    /// <summary>
    /// Falls back to a search of all BoolEditor components when the named object is missing or
    /// lacks a BoolEditor.
    /// </summary>
    public static IEnumerator SetToggleValue(string editorName, bool value)
    {
        GameObject myObj = GameObject.Find(editorName);
        if (myObj == null || myObj.GetComponent<BoolEditor>() == null)
        {
            var editors = UnityEngine.Object.FindObjectsOfType<BoolEditor>();
            myObj = editors.FirstOrDefault(x => x.name == editorName)?.gameObject;
        }

        if (myObj != null)
        {
            var inputToggle = myObj.GetComponentInChildren<Toggle>();
            if (inputToggle != null)
            {
                // Setting isOn raises onValueChanged only when the state changes. The explicit
                // Invoke makes listeners run even if the toggle already held the value; on a
                // change they are called twice.
                inputToggle.isOn = value;
                inputToggle.onValueChanged.Invoke(value);
                Debug.Log($"Toggle {editorName} set to {value}");
                yield return null;
            }
            else
            {
                Debug.LogError($"No Input Field Found - {editorName}");
                throw new Exception($"No Input Field Found - {editorName}");
            }
        }
        else
        {
            Debug.LogError($"No Editor Found - {editorName}");
            throw new Exception($"No Input Field Found - {editorName}");
        }

        yield return new WaitForSeconds(.25f);
    }

    /// <summary>
    /// value is the option index. A call spends about 3.25 s in fixed waits: 1 s, one frame, 2 s,
    /// then 0.25 s.
    /// </summary>
    public static IEnumerator SetDropdownValue(string editorName, int value)
    {
        GameObject myObj = GameObject.Find(editorName);
        if (myObj == null || !myObj.GetComponent<DropDownEditor>())
        {
            var editors = UnityEngine.Object.FindObjectsOfType<DropDownEditor>();
            myObj = editors.FirstOrDefault(x => x.name == editorName)?.gameObject;
        }

        if (myObj != null)
        {
            var dropdown = myObj.GetComponent<DropDownEditor>();
            if (dropdown != null)
            {
                // The editor's own setter runs first, and the TMP_Dropdown's onValueChanged
                // listeners are invoked a second later with the same index.
                dropdown.LinkedSetInputField(value);
                yield return new WaitForSeconds(1f);
                dropdown.GetComponentInChildren<TMP_Dropdown>().onValueChanged.Invoke(value);
                yield return null;
                yield return new WaitForSeconds(2f);
            }
            else
            {
                Debug.LogError($"No Dropdown Editor Found - {editorName}");
                throw new Exception($"No Dropdown Editor Found - {editorName}");
            }
        }
        else
        {
            Debug.LogError($"No Editor Found - {editorName}");
            throw new Exception($"No Dropdown Editor Found - {editorName}");
        }

        yield return new WaitForSeconds(.25f);
    }

    /// <summary>
    /// Looks up the option by its exact, case-sensitive text and then follows the same steps as the
    /// index overload. For options ["Steel", "Wood"], "Wood" gives index 1.
    /// </summary>
    public static IEnumerator SetDropdownValue(string editorName, string stringValue)
    {
        GameObject myObj = GameObject.Find(editorName);
        if (myObj == null || !myObj.GetComponent<DropDownEditor>())
        {
            var editors = UnityEngine.Object.FindObjectsOfType<DropDownEditor>();
            myObj = editors.FirstOrDefault(x => x.name == editorName)?.gameObject;
        }

        if (myObj != null)
        {
            var dropdown = myObj.GetComponent<DropDownEditor>();
            if (dropdown != null)
            {
                var input = dropdown.GetComponentInChildren<TMP_Dropdown>();
                var value = input.options.FindIndex(x => x.text == stringValue);
                // FindIndex returns -1 when no option text matches, which fails the test.
                if (value < 0)
                {
                    Debug.LogError($"No Dropdown Option Found - {editorName} - {stringValue}");
                    throw new Exception($"No Dropdown Option Found - {editorName} - {stringValue}");
                }

                dropdown.LinkedSetInputField(value);
                yield return new WaitForSeconds(1f);
                dropdown.GetComponentInChildren<TMP_Dropdown>().onValueChanged.Invoke(value);
                yield return null;
                yield return new WaitForSeconds(2f);
            }
            else
            {
                Debug.LogError($"No Dropdown Editor Found - {editorName}");
                throw new Exception($"No Dropdown Editor Found - {editorName}");
            }
        }
        else
        {
            Debug.LogError($"No Editor Found - {editorName}");
            throw new Exception($"No Dropdown Editor Found - {editorName}");
        }

        yield return new WaitForSeconds(.25f);
    }

    /// <summary>
    /// Unlike the dropdown helpers, a missing editor or EnumEditor is only logged, and the test
    /// continues.
    /// </summary>
    public static IEnumerator SetEnumValue(string editorName, int value)
    {
        GameObject myObj = GameObject.Find(editorName);
        if (myObj == null || !myObj.GetComponent<EnumEditor>())
        {
            var editors = UnityEngine.Object.FindObjectsOfType<EnumEditor>();
            myObj = editors.FirstOrDefault(x => x.name == editorName)?.gameObject;
        }

        if (myObj != null)
        {
            var dropdown = myObj.GetComponent<EnumEditor>();
            if (dropdown != null)
            {
                dropdown.SetInputValue(value);
                yield return new WaitForSeconds(1f);
                dropdown.GetComponentInChildren<TMP_Dropdown>().onValueChanged.Invoke(value);
                Debug.Log($"Dropdown {editorName} set to {value}");
                yield return null;
            }
            else
            {
                Debug.LogError($"No Dropdown Editor Found - {editorName}");
            }
        }
        else
        {
            Debug.LogError($"No Editor Found - {editorName}");
        }

        yield return new WaitForSeconds(.25f);
    }

    /// <summary>
    /// Sets the first Toggle on the named object or its children; expand true means isOn true.
    /// There is no pause afterwards, so a caller that needs the section laid out must wait itself.
    /// </summary>
    public static IEnumerator ToggleCollapseSection(string objectName, bool expand)
    {
        //First find the gameObject
        yield return TryFindGameObject(objectName);
        //Toggle the collapsible Section
        var collapseToggle = GameObject.Find(objectName).GetComponentInChildren<Toggle>();

        if (collapseToggle == null)
        {
            Debug.LogError($"No Toggle Found - {objectName}");
            throw new Exception($"No Toggle Found - {objectName}");
        }

        // Assigning isOn raises onValueChanged only when the state actually changes.
        collapseToggle.isOn = expand;
    }

    /// <summary>
    /// Same polling pattern as TryFindGameObject, with substring matching on Description
    /// components. Nothing is returned.
    /// </summary>
    public static IEnumerator TryFindObjectWithDescription(string description, float timeOut = 2f)
    {
        float timer = 0;
        while (timer < timeOut)
        {
            var obj = TryGetObjectOfDescription(description);
            if (obj != null)
            {
                yield break;
            }

            timer += Time.deltaTime;
            yield return null;
        }

        Debug.LogError($"No Object with Description {description} Found");
        throw new Exception($"No Object with Description {description} Found");
    }

    /// <summary>
    /// Uses a substring test, so "Crane" also matches "Crane 2". It returns whichever match comes
    /// first in the FindObjectsOfType array, or null.
    /// </summary>
    public static Description TryGetObjectOfDescription(string description)
    {
        var descriptions = UnityEngine.Object.FindObjectsOfType<Description>();
        foreach (var item in descriptions)
        {
            if (item.description.Contains(description))
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Switches to the top-down 2D view first, then focuses the named object and waits `delay`
    /// before a simulated mouse click on it.
    /// </summary>
    public static IEnumerator FocusAndClickOnObject(string objName)
    {
        GameObject.FindObjectOfType<IXTELIXViewModeDropDownController>().SetTopDown2DView();
        yield return UnitTestUtil.TryFindGameObject(objName);
        var myObj = GameObject.Find(objName);
        IXTELIXSingleton<A1ABHEventController>.Instance.FocusOnObject(myObj, 5f, true);
        yield return new WaitForSeconds(UnitTestUtil.delay);
        yield return HardwareMouse.LeftMouseClick(myObj);
    }

    /// <summary>
    /// Returns true or throws. It never returns false, so the result carries no information beyond
    /// not having thrown.
    /// </summary>
    public static bool CheckPositionAndSize(GameObject gameObject, Vector3 position, Vector3 size)
    {
        CheckSize(gameObject, size);
        CheckPosition(gameObject, position, size);
        return true;
    }

    public static void CheckSize(GameObject gameObject, Vector3 size)
    {
        // Unity's Vector3 != tolerates tiny floating-point differences, so only a real size
        // mismatch fails.
        if (gameObject.transform.localScale != size.ToMeters())
        {
            Debug.LogError($"Size of {gameObject.name} is not {size}, metric: {size.ToMeters()}");
            throw new Exception($"Size of {gameObject.name} is not {size}, metric {size.ToMeters()}");
        }
    }

    /// <summary>
    /// The expected position is the object's centre: the given point converted to metres, raised by
    /// half the height, with z mirrored. If position converts to (1, 0, 3) and size.y to 2 m, the
    /// expected position is (1, 1, -3).
    /// </summary>
    public static void CheckPosition(GameObject gameObject, Vector3 position, Vector3 size)
    {
        position = position.ToMeters() + new Vector3(0, size.y.ToMeters(false) / 2, 0);
        position.z = -position.z;
        if (gameObject.transform.position != position)
        {
            Debug.LogError($"Position of {gameObject.name} is not {position}");
            throw new Exception($"Position of {gameObject.name} is not {position}");
        }
    }

    /// <summary>
    /// Intended as a callback for incoming server messages. It records only the latest message and
    /// does not itself wait.
    /// </summary>
    public static void WaitForDataReceived(string content)
    {
        dataReceived = true;
        receivedData = content;
    }

    /// <summary>
    /// Counts the timeout down each frame. Data that does not contain messageContains stays stored
    /// but never ends the wait.
    /// </summary>
    public static IEnumerator WaitForServerData(string messageContains, float timeout = 2f)
    {
        while (timeout > 0)
        {
            if (dataReceived && receivedData.Contains(messageContains))
            {
                // Both fields are reset, so a later wait needs a new message and cannot reuse this
                // one.
                dataReceived = false;
                receivedData = "";
                Debug.Log($"Server Data Received {timeout} ");
                yield return null;
                yield break;
            }

            yield return null;
            timeout -= Time.deltaTime;
        }

        Debug.LogError("Server Data not received - " + messageContains);
        throw new Exception("Server Data not received - " + messageContains);
    }

    /// <summary>
    /// Deletes any existing "Test Lift Plan" first so the new plan does not share its name. It then
    /// resets the mouse, clicks, loads the sub-app and fills the New Plan dialog.
    /// </summary>
    public static IEnumerator CreateNewLiftPlan(SubApps subApp = SubApps.None)
    {
        //Delete Test Lift Plan
        yield return DeleteTestLiftPlan();
        yield return HardwareMouse.SetLocalPositionToOrigin();


        //left click to select the 3DLP
        yield return HardwareMouse.LeftMouseClick();

        //Load 3DLP or other subApp
        yield return LoadApp(SubApps.None, subApp);

        //Create a new Lift Plan
        yield return ClickButton("New Plan");

        //Send Dummy data
        var planNameTxt = GameObject.Find("LiftPlanNameIF").GetComponent<TMP_InputField>();
        var planDescriptionTxt = GameObject.Find("LiftPlanDescriptionIF").GetComponent<TMP_InputField>();
        var planCustomerTxt = GameObject.Find("LiftPlanCustomerIF").GetComponent<TMP_InputField>();
        planNameTxt.text = "Test Lift Plan";
        planDescriptionTxt.text = "Test Lift Plan Description";
        planCustomerTxt.text = "Test Lift Plan Customer";
        // One frame lets the input fields process the new text before OK is pressed.
        yield return null;
        yield return ClickButton("CreateNewLiftPlanOKButton");

        // After the 1 s pause, the plan has up to 30 s to report itself loaded.
        yield return new WaitForSeconds(1);

        yield return WaitUntilLiftPlanLoaded(30f);
    }

    /// <summary>
    /// Returns immediately when the test plan is already current. If the plan is not in the file
    /// list, it falls back to CreateNewLiftPlan.
    /// </summary>
    public static IEnumerator LoadExistingLiftPlan()
    {
        if (LiftPlanManager.CurrentLiftPlanName == "Test Lift Plan")
            yield break;
        //Load 3DLP
        yield return LoadApp(SubApps.None);

        //Load the Test Lift Plan
        yield return ClickButton("Load Plan");
        // Waits up to 15 s for the file list to populate, and fails if no file button appears.
        yield return TryFindObjectOfType<FilenameButtonData>(15);

        var loadPanel = GetFileNameButton("Test Lift Plan");
        if (loadPanel != null)
        {
            yield return ClickButton(loadPanel);
            yield return ClickButton("OKButton");

            yield return WaitUntilLiftPlanLoaded(30f);
        }
        else
        {
            yield return CreateNewLiftPlan();
        }
    }

    /// <summary>
    /// The 2 s default is short; the plan helpers here pass 30 s.
    /// </summary>
    public static IEnumerator WaitUntilLiftPlanLoaded(float timeOut = 2f)
    {
        while (timeOut > 0)
        {
            if (LiftPlanManager.LiftPlanCurrentlyLoaded)
            {
                yield break;
            }

            yield return null;
            timeOut -= Time.deltaTime;
        }

        Debug.LogError("Lift Plan not loaded");
        throw new Exception("Lift Plan not loaded");
    }

    /// <summary>
    /// Exact match on the displayed file name. Returns the Button on the same object, or null when
    /// no entry matches.
    /// </summary>
    static Button GetFileNameButton(string liftplanName)
    {
        var filenames = UnityEngine.Object.FindObjectsOfType<FilenameButtonData>();
        foreach (var item in filenames)
        {
            if (item.filename.text == liftplanName)
            {
                return item.GetComponent<Button>();
            }
        }

        return null;
    }

    /// <summary>
    /// The full 60 s is waited only when no file button ever appears; the wait does not fail. If
    /// "Test Lift Plan" is absent, nothing is deleted.
    /// </summary>
    public static IEnumerator DeleteTestLiftPlan()
    {
        //Load 3DLP
        yield return LoadApp(SubApps.None);

        //Load the Test Lift Plan
        yield return ClickButton("Load Plan");
        yield return TryFindObjectOfType<FilenameButtonData>(60f, false);

        var loadPanel = GetFileNameButton("Test Lift Plan");
        if (loadPanel != null)
        {
            yield return ClickButton(loadPanel);
            // Deletion is not awaited beyond ClickButton's 0.25 s pause.
            yield return ClickButton("DeleteButton");
        }
    }
}
