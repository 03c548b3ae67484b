// The container markup is built with MVC's TagBuilder (Mono's System.Web.Mvc 3).
global using TagBuilder = System.Web.Mvc.TagBuilder;
