// The host's part: registers the two scenes, loads the menu and runs the typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.register(args.Contains("warrior"));
SceneManager.LoadScene(0);
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0)
        continue;
    if (w[0] == "quit")
        break;
    if (w[0] == "run")
        Host.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
    else if (w[0] == "axis")
        CnInputManager.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture));
    else if (w[0] == "click")
        click(w);
    else if (w[0] == "show")
        foreach (GameObject g in Host.objects.Where(g => g.activeInHierarchy))
            Console.WriteLine(g.name + " " + g.transform.position + " " + g.GetComponent<Text>()?.text + g.GetComponent<Image>()?.fillAmount);
    else
        Console.WriteLine("unknown command: " + line);
}

// What a UI button's OnClick does: a public method of a component on an active object.
static void click(string[] w)
{
    string[] target = w[2].Split('.');
    Component c = GameObject.Find(w[1])?.GetComponent(target[0]);
    MethodInfo m = c?.GetType().GetMethod(target[1]);
    if (m == null)
        Console.WriteLine("no " + w[2] + " on an active " + w[1]);
    else
        m.Invoke(c, w.Length > 3 ? new[] { Convert.ChangeType(w[3], m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) } : null);
}
