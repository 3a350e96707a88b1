global using Prism.Commands;
global using Prism.Navigation;
