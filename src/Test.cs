/*
 * isBFB tests for two digits followed by any run of '%', 'x' or '2'.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System;

public class Test : MonoBehaviour
{
    // Use this for initialization	
    void Start()
    {
    }

    public bool isBFB(String str)
    {
        return Regex.IsMatch(str, "(\\d{2})[%x22]+");
    }
}
