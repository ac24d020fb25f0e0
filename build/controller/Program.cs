// ServiceController.exe: the console of GaiaServiceController.ServiceController, whose code is built into the library (the Biz service actions call its statics).
static class Program
{
    static void Main(string[] args) => GaiaServiceController.ServiceController.Main(args);
}
