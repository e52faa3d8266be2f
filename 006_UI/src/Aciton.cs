public class Aciton {
}
