// WinForms under Mono (libgdiplus, fontconfig) is not safe for forms made on several threads at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
