/*
 * Waits one frame after startup, then finds the scene's CommLineIn object and keeps it for later
 * use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TalraRix.InferredReality;
using I2.Loc;
using crosstales.RTVoice.Samples;
using Battlehub.RTEditor;
using Crosstales.RTVoice;
using Nova;
using IXTELIX.Utilities;

public class TestCrane : MonoBehaviour
{
    private CommLineIn mCommandLineIn;

    private int index;
    private int counter;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(TestCraneFunc());
    }

    void Init()
    {
        mCommandLineIn = (CommLineIn)FindObjectOfType(typeof(CommLineIn));
        
    }

    IEnumerator TestCraneFunc()
    {
        // Delays the lookup by one frame, so a CommLineIn created during other scripts' first
        // Start calls can still be found.
        yield return null;

        Init();
    }

    void Update()
    {
       
    }
}
