// ServiceController.exe: the console of 022, whose code is built into the library (006 calls its statics).
static class Program
{
    static void Main(string[] args) => GaiaServiceController.ServiceController.Main(args);
}
