/*
 * Parses the second command-line argument into static Id, Key and ProcPara. That argument is a
 * comma-separated list of key=value pairs.
 */
using System;
using System.Collections.Generic;

public static class QQGameHallOpenParams
{
    public static string Id { get; private set; }

    public static string Key { get; private set; }

    public static string ProcPara { get; private set; }

    public static void Init()
    {
        string[] commandLine = Environment.GetCommandLineArgs();
        // With no argument after the program path, all three properties stay null.
        if (commandLine.Length >= 2)
        {
            Dictionary<string, string> argsDict = new Dictionary<string, string>();
            foreach (var item in commandLine[1].Split(','))
            {
                var keyValue = item.Split('=');
                // Items without exactly one '=' are skipped, such as "a=b=c". A repeated key keeps
                // its last value.
                if (keyValue.Length == 2)
                {
                    argsDict[keyValue[0]] = keyValue[1];
                }
            }
            // Indexing throws KeyNotFoundException when ID, Key or PROCPARA is absent. The keys
            // are case-sensitive.
            Id = argsDict["ID"];
            Key = argsDict["Key"];
            ProcPara = argsDict["PROCPARA"];
        }
    }

}
