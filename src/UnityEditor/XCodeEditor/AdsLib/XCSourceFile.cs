/*
 * Declares a disposable class whose constructor and Dispose both have empty bodies.
 */
using UnityEngine;
using System;

namespace UnityEditor.XCodeEditor.AdsLib
{
    public class XCSourceFile : IDisposable
    {
        public XCSourceFile()
        {
        }

        public void Dispose()
        {
        }
    }
}
