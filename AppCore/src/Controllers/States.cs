namespace AppCore.Controllers.States
{
}
