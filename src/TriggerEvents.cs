/*
 * Raises three inspector-set UnityEvents, each after its own delay. Enable fires after every
 * enable, OnStart fires once after Start, and Trigger fires after any collider with the matching
 * tag enters this trigger. An empty listener is added to each event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TriggerEvents : MonoBehaviour
{

    public string Tag = "Player";

    public float EnableTime;
    public UnityEvent Enable;

    public float StartTime;
    public UnityEvent OnStart;

    public float TriggerTime;
    public UnityEvent Trigger;

    private void OnEnable()
    {
        Enable.AddListener(empty);
        StartCoroutine(Enablewait());
    }

    IEnumerator Enablewait()
    {
        yield return new WaitForSeconds(EnableTime);
        Enable.Invoke();
    }

    void Start()
    {
        OnStart.AddListener(empty);
        Trigger.AddListener(empty);
        StartCoroutine(Startwait());
    }

    IEnumerator Startwait()
    {
        yield return new WaitForSeconds(StartTime);
        OnStart.Invoke();
    }



    private void OnTriggerEnter(Collider hit)
    {
        // Each matching entry starts its own delayed coroutine, so two entries in quick succession
        // invoke Trigger twice.
        if(hit.gameObject.tag == Tag)
        {
            StartCoroutine(Triggerwait());
        }
    }

    IEnumerator Triggerwait()
    {
        yield return new WaitForSeconds(TriggerTime);
        Trigger.Invoke();
    }

    void empty()
    {

    }
}
