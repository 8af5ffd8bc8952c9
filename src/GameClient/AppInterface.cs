/*
 * Static delegate slots for starting and stopping coroutines and for adding components; each is
 * null until some caller assigns it, so invoking one earlier throws.
 */
using System;
using System.Collections;
using UnityEngine;

namespace GameClient
{
    public class AppInterface
    {
        public delegate Coroutine StartCoroutineFunc(IEnumerator ienum);
        public delegate void StopCoroutineFunc(Coroutine coroutine);
        public delegate Component AddComponentFunc(Type t);
        public static StartCoroutineFunc StartCoroutine;
        public static StopCoroutineFunc StopCoroutine;
        public static AddComponentFunc AddComponent;
    }
}
