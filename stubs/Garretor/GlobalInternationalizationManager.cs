// Stand-in for the company library's Garretor.Internationalization: one language, read from
// Languages/zh-CN.xml beside the program.
using System;
using System.IO;

namespace Garretor.Internationalization
{
    public static class GlobalInternationalizationManager
    {
        public static Language Language { get; } = new Language(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages", "zh-CN.xml"));
    }
}
